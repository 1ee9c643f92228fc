/*
 * A bindable joint parameter row. Each setter raises PropertyChanged only when the value really
 * changes, which keeps grid cells and the grouped, sorted view current. Through IEditableObject a
 * grid edits a row as a unit: BeginEdit snapshots the row, CancelEdit restores it, and EndEdit
 * drops the snapshot and raises OnParamChanged. The collection derives from ObservableCollection,
 * so added or removed rows appear in bound views.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace ASSteelControls
{
  public class UserJointParameter : INotifyPropertyChanged, IEditableObject
  {
    private string m_Name = string.Empty;
    private string m_Expression = string.Empty;
    private string m_PageName = string.Empty;
    private string m_Description = string.Empty;
    private string m_DrivenObj = string.Empty;
    private bool m_ShowOnGui = false;

    /// <summary>
    /// Snapshot taken by BeginEdit and read by CancelEdit. It is null outside an edit.
    /// </summary>
    private UserJointParameter temp_Param;
    /// <summary>
    /// Stops repeated BeginEdit calls during one edit from overwriting the first snapshot.
    /// </summary>
    private bool m_Editing;
    public event EventHandler OnParamChanged;

    private int m_nOrder = 0;

    /// <summary>
    /// Sort key used by the page's view, so changing it reorders rows within their group.
    /// </summary>
    public int Order
    {
      get
      {
        return m_nOrder;
      }

      set
      {
        if (value != m_nOrder)
        {
          m_nOrder = value;
          NotifyPropertyChanged("Order");
        }
      }
    }

    public string Name
    {
      get
      {
        return m_Name;
      }

      set
      {
        if (value != m_Name)
        {
          m_Name = value;
          NotifyPropertyChanged("Name");
        }
      }
    }

    public string Value
    {
      get
      {
        return m_Expression;
      }

      set
      {
        if (value != m_Expression)
        {
          m_Expression = value;
          NotifyPropertyChanged("Value");
        }
      }
    }

    public bool GUI
    {
      get
      {
        return m_ShowOnGui;
      }

      set
      {
        if (value != m_ShowOnGui)
        {
          m_ShowOnGui = value;
          NotifyPropertyChanged("GUI");
        }
      }
    }

    public string Page
    {
      get
      {
        return m_PageName;
      }

      set
      {
        if (value != m_PageName)
        {
          m_PageName = value;
          NotifyPropertyChanged("Page");
        }
      }
    }


    public string Label
    {
      get
      {
        return m_Description;
      }

      set
      {
        if (value != m_Description)
        {
          m_Description = value;
          NotifyPropertyChanged("Label");
        }
      }
    }

    /// <summary>
    /// Grouping key for the page's view.
    /// </summary>
    public string DrivenObj
    {
      get
      {
        return m_DrivenObj;
      }

      set
      {
        if (value != m_DrivenObj)
        {
          m_DrivenObj = value;
          NotifyPropertyChanged("DrivenObj");
        }
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    private void NotifyPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }



    /// <summary>
    /// MemberwiseClone copies the fields, and since strings are immutable, this shallow copy keeps
    /// the old values.
    /// </summary>
    public void BeginEdit()
    {
      if (!m_Editing)
      {
        temp_Param = this.MemberwiseClone() as UserJointParameter;
        m_Editing = true;
      }
    }

    /// <summary>
    /// Restores Name, Value, GUI, Page and Label through their setters, so each one that differs
    /// raises PropertyChanged. Order and DrivenObj are not restored.
    /// </summary>
    public void CancelEdit()
    {
      if (m_Editing)
      {
        Name = temp_Param.Name;
        Value = temp_Param.Value;
        GUI = temp_Param.GUI;
        Page = temp_Param.Page;
        Label = temp_Param.Label;

        m_Editing = false;
      }
    }

    /// <summary>
    /// OnParamChanged fires once for each open edit that is committed, even when no value changed.
    /// </summary>
    public void EndEdit()
    {
      if (m_Editing)
      {
        temp_Param = null;
        m_Editing = false;

        if (OnParamChanged != null)
        {
          OnParamChanged(this, EventArgs.Empty);
        }
      }
    }

  }

  public class UserJointParameterCollection : ObservableCollection<UserJointParameter>
  {
    // Enables data binding so that the UI updates automatically. 
    // Supports the INotifyPropertyChanged and INotifyCollectionChanged interfaces.
  }
}
