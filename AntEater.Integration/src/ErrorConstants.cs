namespace AntEater.Integration
{
	/// <summary>
	/// The HRESULT values that AntEater returns to Visual Studio.
	/// </summary>
	internal static class ErrorConstants
	{
		public const int S_OK = 0;
		public const int S_FALSE = 1;
		public const int E_NOTIMPL = unchecked((int)0x80004001);
	}
}
