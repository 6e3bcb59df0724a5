using System;
using System.Collections.Generic;
using EvlaLio.Client;

namespace EvlaLio.Sender
{
    // <summary>
    /// Пустая реализация, не выполняющая передачу в norreTec
    /// </summary>
    internal class NullApplicationSender : ApplicationSender
    {
        #region Closure

        /// <summary>
        /// Lazy, unsynchronised singleton; concurrent first access can create two instances.
        /// </summary>
        static ApplicationSender _instance;

        #endregion Closure
        #region Lifecycle

        public static ApplicationSender Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new NullApplicationSender();
                }

                return _instance;
            }
        }

        #endregion Lifecycle

        #region IApplicationSender members

        /// <summary>
        /// Запускает диалоговое окно для передачи в norreTec атрибутов Outlook e-mail-сообщения
        /// </summary>
        public void Run()
        {
        }

        /// <summary>
        /// Создает кандидата
        /// </summary>
        /// <param name="email">Электронный адрес кандидата</param>
        /// <param name="name">Имя для представления кандидата в norreTec</param>
        /// <param name="attachments">Нативные вложенные файлы, упакованные в Outlook-сообщение</param>
        public void CreateCandidate(string email, string name, IDictionary<string, byte[]> attachments)
        {
        }

        public event EventHandler<ProgressEventArgs> ProgressChanged;

        #endregion
    }
}
