namespace dalreRen.iContextMenuStrip
{
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;

	/// <summary>
	/// The drop-down that shows a control, such as a PoppedContainer, at the point given to Show,
	/// and closes when that control is disposed.
	/// </summary>
	public class PoperContainer : ToolStripDropDown
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PoperContainer(Control content)
		{
			this.AutoSize = false;
			this.Margin = Padding.Empty;
			this.Padding = Padding.Empty;
			this.Size = content.Size;
			this.Items.Add(new ToolStripControlHost(content) {AutoSize = false, Margin = Padding.Empty, Padding = Padding.Empty});
			content.Disposed += (sender, e) => this.Close();
		}
	}
}
