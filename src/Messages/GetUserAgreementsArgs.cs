namespace Dordenor.Video.Agreements.Messages
{
    /// <summary>
    /// Аргументы метода <see cref="IAgreementService.GetUserAgreements"/>
    /// </summary>
    public class GetUserAgreementsArgs
    {
        /// <summary>
        /// Уникальная строка пользователя
        /// </summary>
        public string UserToken { get; set; }
        /// <summary>
        /// Code name of the group whose agreements are returned for the user.
        /// </summary>
        public string GroupCodename { get; set; }
    }
}
