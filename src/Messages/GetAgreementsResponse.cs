/*
 * Result of IAgreementService.GetAgreements: a service response whose agreement list the
 * constructor creates empty, so it starts non-null.
 */
namespace Dordenor.Video.Agreements.Messages
{
    using global::Dordenor.Common;
    using System.Collections.Generic;

    public class GetAgreementsResponse : ServiceResponse
    {
        public GetAgreementsResponse()
        {
            Agreements = new List<AgreementResult>();
        }

        public List<AgreementResult> Agreements { get; set; }
    }
}
