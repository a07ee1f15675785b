namespace Dordenor.Video.Agreements.Messages
{
    using System.Collections.Generic;
    using Dordenor.Common;

    /// <summary>
    /// Результат метода <see cref="IAgreementService.GetUserAgreements"/>
    /// </summary>
    public class GetUserAgreementsResponse : ServiceResponse
    {
        /// <summary>
        /// The list starts empty so a user with no stored values gets an empty list, not null; a
        /// setter can still replace it.
        /// </summary>
        public GetUserAgreementsResponse()
        {
            UserAgreements = new List<UserAgreementResult>();
        }

        /// <summary>
        /// Объект хранящий информацию о соглашении и значении установленном пользователем
        /// </summary>
        public List<UserAgreementResult> UserAgreements { get; set; }
    }
}
