namespace Dordenor.Video.Agreements.Messages
{
    using System;

    /// <summary>
    /// Аргументы метода установки значения переменной состояния соглашения пользователя
    /// </summary>
    public class SetUserAgreementsArgs
    {
        /// <summary>
        /// Уникальная строка пользователя
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// Список подтверждений выбранных для установки значения
        /// </summary>
        public UserAgreementToSet[] UserAgreementsToSet { get; set; }

        /// <summary>
        /// Ip-адрес пользователя
        /// </summary>
        public string Ip { get; set; }

        /// <summary>
        /// Логирование изменения значения
        /// </summary>
        public bool LogHistory { get; set; }

        /// <summary>
        ///  Дата для установки. Используется при LogHistory = true.
        /// </summary>
        public DateTimeOffset? ChangeDate { get; set; }

        /// <summary>
        /// Комментарий для истории изменения
        /// </summary>
        public string ChangeComment { get; set; }
    }

    /// <summary>
    /// Модель для установки значения переменной состояния соглашения для пользователя
    /// </summary>
    public class UserAgreementToSet
    {
        /// <summary>
        /// Первичный ключ переменной состояния соглашения пользователя
        /// </summary>
        public int AgreementDefinitionId { get; set; }

        /// <summary>
        /// Значение для установки. True(согласование\отказ) или False(отмена\принятие)
        /// </summary>
        public bool ValueToSet { get; set; }
    }
}
