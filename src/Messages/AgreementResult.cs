namespace Dordenor.Video.Agreements.Messages
{
    /// <summary>
    /// Результат получения информаци о соглашении. Включает в себя текущие тип и правила соглашения,
    /// а так же значение установленное текущим пользователем
    /// </summary>
    public class AgreementResult
    {
        /// <summary>
        /// Текущее название для соглашения
        /// </summary>
        public string DefinitionName { get; set; }
        /// <summary>
        /// Текущий code name для соглашения
        /// </summary>
        public string DefinitionCodename { get; set; }
        /// <summary>
        /// Значение первичного ключа определения соглашения
        /// </summary>
        public int DefinitionId { get; set; }
        /// <summary>
        /// Текущий текст для соглашения
        /// </summary>
        public string DefinitionText { get; set; }
        /// <summary>
        /// Текущая ссылка на документ для соглашения
        /// </summary>
        public string DefinitionDocumentUrl { get; set; }
        /// <summary>
        /// Текущее описание документа для соглашения
        /// </summary>
        public string DefinitionDocumentUrlDescription { get; set; }
        /// <summary>
        /// Текущий тип для соглашения
        /// </summary>
        public AgreementType DefinitionType { get; set; }
        /// <summary>
        /// Текущее правило для соглашения
        /// </summary>
        public AgreementRule DefinitionRule { get; set; }
        /// <summary>
        /// Текущее имя группы для соглашения
        /// </summary>
        public string GroupName { get; set; }
        /// <summary>
        /// Текущий code name группы для соглашения
        /// </summary>
        public string GroupCodename { get; set; }
        /// <summary>
        /// Внешний идентификатор соглашения
        /// </summary>
        public string DefinitionExternalId { get; set; }
        /// <summary>
        /// Значение установленное текущим пользователем
        /// </summary>
        public bool? Value { get; set; }
    }
}
