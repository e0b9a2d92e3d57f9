using System;

namespace Selbevio.Net
{
    // What a call to the Selbevio service came back with: its result, or its error.
    public class SelbevioResult<T>
    {
        public SelbevioResult ()
        {
        }

        public SelbevioResult (T result)
        {
            Result = result;
        }

        public SelbevioResult (string errorCode, string errorMessage)
        {
            // A null code still marks failure, because IsSuccess tests ErrorCode, so ErrorCode
            // must never stay null here.
            ErrorCode = errorCode ?? "error";
            ErrorMessage = errorMessage;
        }

        public T Result { get; private set; }
        public string ErrorCode { get; private set; }
        public string ErrorMessage { get; private set; }
        /// <summary>
        /// A null Result is not a success either, even when there is no error code.
        /// </summary>
        public bool IsSuccess { get { return ErrorCode == null && Result != null; } }
    }

    public delegate void SelbevioResultCallback<T> (SelbevioResult<T> result);
}
