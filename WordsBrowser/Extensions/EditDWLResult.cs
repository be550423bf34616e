namespace WordsBrowser.Extensions
{
    /// <summary>
    /// Outcome of one dialog edit of a word entry; IniObj and CurObj are set only when Result is 1.
    /// </summary>
    public class EditDWLResult
    {
        /// <summary>
        /// Код результата.
        /// -1 - Ошибка в ходе работы метода
        /// 0 - Изменения введены не были
        /// 1 - Изменения были введены, иобъект был обновлен
        /// </summary>
        public short Result { get; set; }

        /// <summary>
        /// Holds the dialog's IniObj, the entry's values as they were when the dialog opened.
        /// </summary>
        public DictWordLinkCard IniObj { get; set; }

        public DictWordLinkCard CurObj { get; set; } // Объект, для которого интерактивно изменяли поля
    }

}
