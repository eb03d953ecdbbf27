// Stand-in for the trading platform's update manager (QuadaRo.Patching.UI.UpdateView), another program that
// can't be had here. It does not update anything: it only reports that the update manager was asked for.
using System;
using System.Diagnostics;

namespace QuadaRo.Patching.UI
{
    public class UpdateView
    {
        public void DisplayView(bool modal, IntPtr ownerHandle, int page)
        {
            Trace.WriteLine(string.Format("Update manager asked for: modal={0}, owner={1}, page={2}", modal, ownerHandle, page));
        }
    }
}
