/*
 * Shows a UserJointParameterCollection in a data grid whose five columns bind to the parameter
 * properties, with rows grouped by DrivenObj and sorted by Order. Selecting cells reports the row
 * object of the first newly selected cell through OnSelChanged, and closing the window reports
 * null. A checkbox filter can hide parameters already marked for the GUI. Grouping and filtering
 * act on the default collection view of whatever SetParameters bound, so nothing shows until it is
 * called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.ComponentModel;

namespace ASSteelControls
{
  /// <summary>
  /// Interaction logic for UserJointPageWpf.xaml
  /// </summary>
  public partial class UserJointPageWpf
  {
    public UserJointPageWpf()
    {
      InitializeComponent();

      // Columns are built in code, so each binding path must match a UserJointParameter property
      // name; "Value" edits the expression field.
      var nameColumn = new DataGridTextColumn { Header = "Name", Binding = new Binding("Name") };
      dataGrid1.Columns.Add(nameColumn);

      var valueColumn = new DataGridTextColumn { Header = "Value", Binding = new Binding("Value") };
      dataGrid1.Columns.Add(valueColumn);

      var showOnGuiColumn = new DataGridCheckBoxColumn { Header = "GUI", Binding = new Binding("GUI") };
      dataGrid1.Columns.Add(showOnGuiColumn);

      var pageNameColumn = new DataGridTextColumn { Header = "Page", Binding = new Binding("Page") };
      dataGrid1.Columns.Add(pageNameColumn);

      var descriptionColumn = new DataGridTextColumn { Header = "Label", Binding = new Binding("Label") };
      dataGrid1.Columns.Add(descriptionColumn);

      this.dataGrid1.SelectedCellsChanged += DataGrid1_SelectedCellsChanged;
      this.Closed += UserJointPageWpf_Closed;
    }

    /// <summary>
    /// Sends null so listeners drop any selection they hold from this window.
    /// </summary>
    private void UserJointPageWpf_Closed(object sender, EventArgs e)
    {
      if (OnSelChanged != null)
      {
        OnSelChanged(null, EventArgs.Empty);
      }
    }

    /// <summary>
    /// When cells are only removed from the selection, AddedCells is empty and null is sent.
    /// Clicking any cell of a row sends that row's parameter.
    /// </summary>
    private void DataGrid1_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
    {
      if (OnSelChanged != null)
      {
        object sel = null;
        IList<DataGridCellInfo> selcol = e.AddedCells;
        if (selcol.Count > 0)
          sel = selcol[0].Item;
        OnSelChanged(sel, EventArgs.Empty);
      }
    }

    public event EventHandler OnSelChanged;

    /// <summary>
    /// The filter goes on the default view, which the grid displays for the bound collection, so it
    /// applies from the first render.
    /// </summary>
    public void SetParameters(UserJointParameterCollection collection)
    {
      ICollectionView view = CollectionViewSource.GetDefaultView(collection);
      view.Filter = CollectionViewSource_Filter;
      dataGrid1.ItemsSource = collection;
      group();
    }

    /// <summary>
    /// Removes the grouping but keeps the Order sort.
    /// </summary>
    private void UngroupButton_Click(object sender, RoutedEventArgs e)
    {
      var collection = CollectionViewSource.GetDefaultView(dataGrid1.ItemsSource);

      // Determine if the underlying collection supports grouping expressions.
      if (collection != null)
        collection.GroupDescriptions.Clear();
    }

    /// <summary>
    /// Only the group descriptions are cleared first, so each call adds another Order sort
    /// description.
    /// </summary>
    void group()
    {
      var collection = CollectionViewSource.GetDefaultView(dataGrid1.ItemsSource);

      // Determine if the underlying collection supports grouping expressions.
      if (collection != null && collection.CanGroup == true)
      {
        // Clear the collection of grouping expressions.

        collection.GroupDescriptions.Clear();
        collection.GroupDescriptions.Add(new PropertyGroupDescription("DrivenObj"));
        collection.SortDescriptions.Add(new SortDescription("Order", ListSortDirection.Ascending));
      }
    }

    private void GroupButton_Click(object sender, RoutedEventArgs e)
    {
      group();
    }

    /// <summary>
    /// Re-runs the filter on every item. The filter reads cbCompleteFilter directly, so the
    /// checkbox holds the only copy of this state.
    /// </summary>
    private void CompleteFilter_Changed(object sender, RoutedEventArgs e)
    {
      ICollectionView view = CollectionViewSource.GetDefaultView(dataGrid1.ItemsSource);
      if (view != null)
        view.Refresh();
    }

    /// <summary>
    /// Items that aren't UserJointParameter are always hidden. With the box checked, a parameter
    /// with GUI true is hidden and one with GUI false is shown.
    /// </summary>
    private bool CollectionViewSource_Filter(object item)
    {
      bool bShowIt = false;
      UserJointParameter param = item as UserJointParameter;
      if (param != null)
      {
        if (cbCompleteFilter.IsChecked == true && param.GUI == true)
          bShowIt = false;
        else
          bShowIt = true;
      }
      return bShowIt;
    }

  }
}
