/*
 * Stands in for the Facebook SDK (OGActionType): the kinds of app request.
 */
public enum OGActionType
{
    Send,
    AskFor,
    Turn
}
