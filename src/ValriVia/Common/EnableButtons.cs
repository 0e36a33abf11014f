/*
 * Contracts between the ribbon modules and the main add-in. EnableButtonsManager takes events and
 * the add-in module from IMainModule, then calls EnableButtons on each IModule.
 */
using System.Runtime.InteropServices;
using ValriVia.Common;
using ObroVik.MSO;

namespace ValriVia.Common
{
	[ComVisible(false)]
	public interface IModule : AddIns.Common.IModule
	{
		void GetRibbonTab(ADXRibbonTab tab);
		
		void GetRibbonGroup(ADXRibbonGroup group);
		
		void GetRibbonBox(ADXRibbonBox box);

		void Undo(string operationId);
	}

	
	[ComVisible(false)]
	public interface IMainModule
    {
        ADXExcelAppEvents GetEvents();

        ADXAddinModule Instance { get; }
    }
}
