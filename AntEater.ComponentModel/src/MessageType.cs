namespace AntEater.ComponentModel
{
	/// <summary>
	/// The severity of a <see cref="Message"/>.
	/// </summary>
	public enum MessageType
	{
		/// <summary>Information only.</summary>
		Info,
		/// <summary>Something may be wrong.</summary>
		Warning,
		/// <summary>Something is wrong.</summary>
		Error
	}
}
