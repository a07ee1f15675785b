namespace Dordenor.Video.Agreements.Messages
{
    using System;

    /// <summary>
    /// Аргументы метода <see cref="IAgreementService.SetUserAgreement"/>
    /// </summary>
    public class SetUserAgreementArgs
    {
        /// <summary>
        /// Уникальная строка пользователя
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// Первичный ключ переменной состояния соглашения пользователя
        /// </summary>
        public int AgreementDefinitionId { get; set; }

        /// <summary>
        /// Значение для установки
        /// </summary>
        public bool ValueToSet { get; set; }

        /// <summary>
        /// Ip-адрес пользователя
        /// </summary>
        public string Ip { get; set; }

        /// <summary>
        /// Логирование изменения значения
        /// </summary>
        public bool LogHistory { get; set; }

        /// <summary>
        /// Дата для установки. Используется при LogHistory = true.
        /// </summary>
        public DateTimeOffset? ChangeDate { get; set; }

        /// <summary>
        /// Комментарий для истории изменения
        /// </summary>
        public string ChangeComment { get; set; }
    }
}
