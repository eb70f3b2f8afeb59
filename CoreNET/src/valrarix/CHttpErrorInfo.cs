/*
 * Stores a licence-server error as HttpErrorData on the managed heap and reads its status code,
 * error code and text back through the pointer.
 */
namespace valrarix
{
    /// <summary>The answer of the licence server to a failed request: HTTP status, the server's error code and text.</summary>
    internal unsafe partial struct CHttpErrorInfo
    {
        internal static CHttpErrorInfo* Create(uint statusCode, uint errorCode, string errorText)
        {
            return Heap.New<CHttpErrorInfo>(new HttpErrorData { StatusCode = statusCode, ErrorCode = errorCode, ErrorText = errorText });
        }

        internal static uint stGetStatusCode(CHttpErrorInfo* p)
        {
            // The data is used without a null check, so p must come from Create and must not yet
            // be deleted.
            return Heap.Get<HttpErrorData>(p).StatusCode;
        }

        internal static uint stGetErrorCode(CHttpErrorInfo* p)
        {
            return Heap.Get<HttpErrorData>(p).ErrorCode;
        }

        internal static sbyte* stGetErrorText(CHttpErrorInfo* p)
        {
            HttpErrorData data = Heap.Get<HttpErrorData>(p);
            return data.Ansi("text", data.ErrorText);
        }
    }

    internal sealed class HttpErrorData : NativeData
    {
        internal uint StatusCode;
        internal uint ErrorCode;
        /// <summary>
        /// May be null; Create stores whatever text it is given.
        /// </summary>
        internal string ErrorText;
    }
}
