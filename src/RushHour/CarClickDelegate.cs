/*
 * Delegate with the EventHandler signature, so any (object, EventArgs) method fits it.
 */
using System;
using System.Windows.Forms;

namespace ZalraNix.RushHour
{
	public delegate void CarClickDelegate(object sender, EventArgs e);
}
