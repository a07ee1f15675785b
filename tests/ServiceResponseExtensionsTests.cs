/*
 * Checks that AgreementsMissing on a ServiceError builds a failed response carrying code 10750,
 * key agreements_missing and the given message unchanged.
 */
namespace Dordenor.Video.Agreements.Tests
{
    using global::Dordenor.Common;
    using global::Dordenor.Video.Agreements.Messages;
    using Xunit;

    public class ServiceResponseExtensionsTests
    {
        [Fact]
        public void AgreementsMissingGivesFailureWithItsCodeKeyAndMessage()
        {
            SetUserAgreementResponse response = new ServiceError<SetUserAgreementResponse>().AgreementsMissing("no 7");

            Assert.False(response.IsSuccess);
            Assert.Equal(10750, response.ErrorCode);
            Assert.Equal("agreements_missing", response.ErrorKey);
            Assert.Equal("no 7", response.ErrorMessage);
        }
    }
}
