namespace Dordenor.Video.Agreements.Messages
{
    using global::Dordenor.Common;

    /// <summary>
    /// Результат удаления значения пользователя
    /// </summary>
    public class DeleteUserAgreementResponse : ServiceResponse
    {
    }
}
