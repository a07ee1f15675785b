// Stand-in for the maker's shared library Dordenor.Common, which no registry serves: only the
// members that this project calls.
namespace Dordenor.Common
{
    using System;

    /// <summary>
    /// Base of every service response: whether the call succeeded and, where it did not, the error's
    /// code, key and message. A response made with new reads as a success.
    /// </summary>
    public class ServiceResponse
    {
        public bool IsSuccess { get; set; } = true;

        public int ErrorCode { get; set; }

        public string ErrorKey { get; set; }

        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// Builds error responses of type <typeparamref name="T"/>.
    /// </summary>
    public class ServiceError<T>
        where T : ServiceResponse
    {
        /// <summary>
        /// Returns a new <typeparamref name="T"/> that carries the values given.
        /// </summary>
        public static T Create(ServiceError<T> error, bool isSuccess, int code, string key, string message)
        {
            T response = Activator.CreateInstance<T>();
            response.IsSuccess = isSuccess;
            response.ErrorCode = code;
            response.ErrorKey = key;
            response.ErrorMessage = message;
            return response;
        }
    }
}
