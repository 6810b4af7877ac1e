namespace dalreRen.iButton
{
	using System.Drawing;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;

	/// <summary>
	/// A picture that serves as a button; ImageNormal is the image it shows.
	/// </summary>
	public class ImageButton : PictureBox
	{
		public Image ImageNormal
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.Image = value; }
		}
	}
}
