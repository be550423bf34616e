namespace WordsBrowser
{
	/// <summary>
	/// См. <see cref="Repeat.SpacedRepRaiting"/> и <see cref="Translation.SpacedRepRaiting"/>
	/// </summary>
	public enum SpacedReps : short
	{
		/// <summary>
		/// Не отслеживается.
		/// </summary>
		[System.ComponentModel.Description("Не отслеживается")]
		NotSet = 0,
		/// <summary>
		/// Не помню.
		/// </summary>
		[System.ComponentModel.Description("Не помню")]
		Hard = 1,
		/// <summary>
		/// Хорошо.
		/// </summary>
		[System.ComponentModel.Description("Хорошо")]
		Good = 2,
		/// <summary>
		/// Легко.
		/// </summary>
		[System.ComponentModel.Description("Легко")]
		Easy = 3
	}
}
