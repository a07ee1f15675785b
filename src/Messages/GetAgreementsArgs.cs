/*
 * Carries the group codename that IAgreementService.GetAgreements takes as its argument.
 */
namespace Dordenor.Video.Agreements.Messages
{
    public class GetAgreementsArgs
    {
        public string GroupCodename { get; set; }
    }
}
