/*
 * A part of the add-in whose ribbon buttons follow the host's state.
 */
using System.Runtime.InteropServices;

namespace AddIns.Common
{
    [ComVisible(false)]
    public interface IModule
    {
        void EnableButtons(bool enable);
    }
}
