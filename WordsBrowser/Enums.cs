/*
 * Display choices for the browser, each option labelled through a Russian Description attribute:
 * lookup mode, repeat ordering, which words to repeat, and where translated repeats open.
 */
using System;

namespace WordsBrowser
{
	public enum DWLLookupMode { Dict, DelWords }

	/// <summary>
	/// RepeatWordsOrderByDate offers the same choices with date order split into ascending and
	/// descending.
	/// </summary>
	[Obsolete]
	public enum RepeatWordsOrder
	{
		[System.ComponentModel.Description("По дате")]
		ByDate,
		[System.ComponentModel.Description("По алфавиту")]
		ByName
	}

	public enum RepeatWordsOrderByDate
	{
		[System.ComponentModel.Description("По дате; от старых к новым")]
		Asc,
		[System.ComponentModel.Description("По дате; от новых к старым")]
		Desc,
		[System.ComponentModel.Description("По алфавиту")]
		ByName
	}

	public enum RepeatWordsOrderType
	{
		[System.ComponentModel.Description("Все")]
		All,
		[System.ComponentModel.Description("Отслеживаемые")]
		Traceable,
		[System.ComponentModel.Description("С переводом или примером")]
		WithTranslateOrSentence
	}

	public enum TranslatedRepeatOpenInBrowser
	{
		[System.ComponentModel.Description("в WordsBrowser")]
		WordsBrowser,
		[System.ComponentModel.Description("в браузере по умолчанию")]
		DefaultBrowser
	}
}
