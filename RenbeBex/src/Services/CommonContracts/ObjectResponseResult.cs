/*
 * A read-only pair of a response object and its text, set only by the constructor; a default
 * instance holds default values for both.
 */
namespace RenbeBex.Services.CommonContracts
{
    public struct ObjectResponseResult<T>
    {
        public ObjectResponseResult(T responseObject, string responseText)
        {
            Object = responseObject;
            Text = responseText;
        }

        public T Object { get; }

        public string Text { get; }
    }
}
