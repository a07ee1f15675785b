namespace Dordenor.Video.Agreements.Messages
{
    using System;
    using System.Collections.Generic;
    using Dordenor.ResourceStrings.Contracts;

    /// <summary>
    /// Результат получения информации о соглашении определенном для пользователя
    /// </summary>
    public class UserAgreementResult
    {
        /// <summary>
        /// Текущее название для соглашения
        /// </summary>
        public string DefinitionName { get; set; }

        /// <summary>
        /// Переводы для имени соглашения. Название определения соглашения, если language - null или language-specific перевод не найден.
        /// </summary>
        public Dictionary<string, string> DefinitionNameTranslations { get; set; }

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
        /// Переводы для конкретного публичного описания (при наличии)
        /// </summary>
        public TranslationDictionary Translations { get; set; }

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
        /// Значение установленное пользователем
        /// </summary>
        public bool? Value { get; set; }

        /// <summary>
        /// Ip-адрес пользователя
        /// </summary>
        public string LastChangeIp { get; set; }

        /// <summary>
        /// Дата установки значения пользователем
        /// </summary>
        public DateTimeOffset? LastChangeDate { get; set; }
    }
}
