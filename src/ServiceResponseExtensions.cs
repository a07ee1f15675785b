/*
 * Adds a builder for the agreements-missing error that works for any service response type, with
 * its numeric code.
 */
namespace Dordenor.Video.Agreements
{
    using global::Dordenor.Common;

    public static class ServiceResponseExtensions
    {
        public static T AgreementsMissing<T>(this ServiceError<T> @this, string message = null)
            where T : ServiceResponse
        {
            // Pairs numeric code 10750 with the text key agreements_missing; message may stay
            // null.
            return ServiceError<T>.Create(@this, false, ErrorCodes.AgreementsMissing, "agreements_missing", message);
        }

        public static class ErrorCodes
        {
            public const int AgreementsMissing = 10750;
        }
    }
}
