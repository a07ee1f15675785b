namespace Dordenor.Video.Agreements
{
    /// <summary>
    /// Тип соглашения
    /// </summary>
    public enum AgreementType
    {
        /// <summary>
        /// Одобрение
        /// </summary>
        Approval,
        /// <summary>
        /// Возражение
        /// </summary>
        Objection,
        /// <summary>
        /// Правила и соглашения
        /// </summary>
        Terms
    }
}
