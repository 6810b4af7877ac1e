namespace dalreRen
{
	/// <summary>
	/// The font family that the controls write their text in.
	/// </summary>
	public static class FontName
	{
		public const string Label = "微软雅黑";
	}
}
