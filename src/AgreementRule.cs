namespace Dordenor.Video.Agreements
{
    /// <summary>
    /// Приоритетность соглашения
    /// </summary>
    public enum AgreementRule
    {
        /// <summary>
        /// Priority of the agreement; order sets the underlying values.
        /// </summary>
        Optional,
        Required,
        Custom
    }
}
