/*
 * Stands in for the Facebook SDK 6.x (HttpMethod): the Graph call methods.
 */
public enum HttpMethod
{
    GET,
    POST,
    DELETE
}
