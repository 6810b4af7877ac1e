namespace dalreRen.iButton
{
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;

	/// <summary>
	/// A button that draws no focus rectangle.
	/// </summary>
	public class NoFocusCueButton : Button
	{
		protected override bool ShowFocusCues
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return false; }
		}
	}
}
