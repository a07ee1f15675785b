namespace Dordenor.Video.Agreements.Messages
{
    using global::Dordenor.Common;

    /// <summary>
    /// Результат установки значения переменной состояния соглашения для пользователя
    /// </summary>
    public class SetUserAgreementResponse : ServiceResponse
    {
    }
}
