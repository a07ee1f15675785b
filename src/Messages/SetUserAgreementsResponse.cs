namespace Dordenor.Video.Agreements.Messages
{
    using global::Dordenor.Common;

    /// <summary>
    /// Результат установки значений переменных состояния соглашения для пользователя
    /// </summary>
    public class SetUserAgreementsResponse : ServiceResponse
    {
    }
}
