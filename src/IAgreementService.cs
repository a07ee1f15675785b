namespace Dordenor.Video.Agreements
{
    using global::Dordenor.Video.Agreements.Messages;

    /// <summary>
    /// Contract for reading and recording user agreement values; the single and batch set calls
    /// take the same IP, history, date and comment options.
    /// </summary>
    public interface IAgreementService
    {
        /// <summary>
        /// Устанавливает значение для пользователя для соглашения определения по ид.
        /// </summary>
        SetUserAgreementResponse SetUserAgreement(SetUserAgreementArgs args);

        /// <summary>
        /// Устанавливает значение для пользователя для списка соглашений определений по ид.
        /// </summary>
        SetUserAgreementsResponse SetUserAgreements(SetUserAgreementsArgs args);

        /// <summary>
        /// Возвращает соглашения определенные для пользователя по группе
        /// </summary>
        GetUserAgreementsResponse GetUserAgreements(GetUserAgreementsArgs args);

        /// <summary>
        /// Returns the agreement definitions of a group, without values of any user.
        /// </summary>
        GetAgreementsResponse GetAgreements(GetAgreementsArgs args);
    }
}
