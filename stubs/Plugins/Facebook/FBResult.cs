/*
 * Stands in for the Facebook SDK 6.x (FBResult): the answer to a call, as JSON text or an error.
 */
public class FBResult
{
    public FBResult(string text, string error = null)
    {
        Text = text;
        Error = error;
    }

    public string Text { get; private set; }
    public string Error { get; private set; }

    public override string ToString()
    {
        return string.IsNullOrEmpty(Error) ? Text : "{\"error\":\"" + Error + "\"}";
    }
}
