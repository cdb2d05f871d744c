// Stand-in for Microsoft.WindowsCE.Forms.InputPanel, the device's on-screen keyboard.
// A desktop has a real keyboard, so this only remembers whether the panel was asked to show.
namespace Microsoft.WindowsCE.Forms
{
	public class InputPanel
	{
		private bool enabled;

		public InputPanel()
		{
		}

		public bool Enabled
		{
			get
			{
				return enabled;
			}
			set
			{
				enabled = value;
			}
		}
	}
}
