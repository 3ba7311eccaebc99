/*
 * Holds one wall's layouts for display and tracks which layout is chosen. LoadLayouts refills the
 * list from the wall data. SelectLayout marks a match by name and publishes it with its name.
 * DeleteSelected removes the chosen layout from this list and clears both.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LandaLix.Models;

namespace LandaLix
{
	public class LayoutsManagerViewModel : BaseViewModel
	{
		#region Private Members

		private ObservableCollection<LayoutModel> activeLayouts;
		private LayoutModel selectedLayout;
		private string layoutName;

		#endregion

		#region Public Members


		public ObservableCollection<LayoutModel> ActiveLayouts
		{
			get { return activeLayouts; }
			set
			{
				if (activeLayouts != value)
				{
					activeLayouts = value;
					NotifyPropertyChanged(nameof(ActiveLayouts));
				}
			}
		}


		public LayoutModel SelectedLayout
		{
			get { return selectedLayout; }
			set
			{
				if (selectedLayout != value)
				{
					selectedLayout = value;
					NotifyPropertyChanged(nameof(SelectedLayout));
				}
			}
		}


		public string LayoutName
		{
			get { return layoutName; }
			set
			{
				if (layoutName != value)
				{
					layoutName = value;
					NotifyPropertyChanged(nameof(LayoutName));
				}
			}
		}

		#endregion

		#region Constructors

		public LayoutsManagerViewModel()
		{
			// The collection is created once here. Clear and LoadLayouts empty and refill this
			// same instance, so bindings to it stay attached.
			ActiveLayouts = new ObservableCollection<LayoutModel>();
		}

		#endregion

		#region Public Methods

		public void Clear()
		{
			ActiveLayouts.Clear();
		}

		public void LoadLayouts(WallDataViewModel wallConnection)
		{
			ActiveLayouts.Clear();
			// Layouts are added into the existing collection one at a time instead of replacing
			// it, so each addition raises a collection change.
			wallConnection.WallData.Layouts.ForEach(layout => ActiveLayouts.Add(layout));
		}

		public void SelectLayout(string name)
		{
			// Every layout's IsSelected is reset, so only layouts named exactly name stay flagged.
			// If several share that name, the last one becomes SelectedLayout. If none match,
			// SelectedLayout and LayoutName keep their earlier values.
			foreach (LayoutModel layout in ActiveLayouts)
			{
				layout.IsSelected = layout.Name==name;
				if (layout.IsSelected)
				{
					SelectedLayout = layout;
					LayoutName = SelectedLayout.Name;
				}
			}
		}

		public void DeleteSelected()
		{
			// Removal touches only this list, not the wall data's layouts it was filled from.
			ActiveLayouts.Remove(SelectedLayout);
			SelectedLayout = null;
			LayoutName = string.Empty;
		}

		public IEnumerable<string> GetLayoutNames()
		{
			// This is a lazy query: names are read when it is enumerated, so later changes to the
			// list show up.
			return ActiveLayouts.Select(item => item.Name);
		}

		#endregion

	}
}
