/*
 * Russian user messages for adding words to the traced list and removing them: success, nothing to
 * add, already added, and not found.
 */
namespace WordsBrowser
{
	static class TracingConsts
	{
		public const string ADDTOTRACE_SUCCESS = "Выбранное слово успешно добавлено в Отслеживаемые.";
		public const string ADDTOTRACE_NOTEXISTS = "Слова для добавления в Отслеживаемые отсутствуют.";
		public const string WORDEXISTS = "Слово уже добавлено в отслеживаемые!";
		public const string DELFROMTRACE_SUCCESS = "Успешно удалено из Отслеживаемых.";
		public const string DELFROMTRACE_NOTEXISTS = "Не найдено в Отслеживаемых.";
	}
}
