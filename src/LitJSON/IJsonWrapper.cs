namespace Alsanor.LitJSON
{
    /// <summary>
    /// A JSON value holder, as the LitJson package defines it.
    /// </summary>
    public interface IJsonWrapper : LitJson.IJsonWrapper
    {
    }
}
