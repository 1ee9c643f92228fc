// Stand-in for the host program's ASControls assembly: plain WPF controls with no data of the
// host; each selector is a ComboBox that picks one value.
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using Autodesk.AdvanceSteel.DotNetRoots.Units;

namespace ASControls
{
  public class ASBoltControl : Control
  {
    public enum BoltType
    {
      Bolt,
      Anchor,
      Connector
    }

    public ASBoltControl(BoltType type, string label) : this(type, label, null) { }

    public ASBoltControl(BoltType type, string label, UnitsSet units)
    {
      ControlType = type;
    }

    // Raised by the host's own bolt UI, which the stand-in does not have.
    public event EventHandler Changed;

    public BoltType ControlType { get; private set; }
    public string Type { get; private set; }
    public string Material { get; private set; }
    public string Set { get; private set; }
    public double Diameter { get; private set; }
    public double Length { get; private set; }

    public void SetDefaultValues(string type, string material, double diameter, string set, double length)
    {
      Type = type;
      Material = material;
      Diameter = diameter;
      Set = set;
      Length = length;
    }
  }

  /// <summary>
  /// Base of the stand-in selectors: a ComboBox that picks one value and raises Changed on
  /// SelectionChanged.
  /// </summary>
  public class SelectorComboBox : ComboBox
  {
    public SelectorComboBox()
    {
      SelectionChanged += (sender, e) => Changed?.Invoke(this, EventArgs.Empty);
    }

    public event EventHandler Changed;

    // A value set from code is added to the items when missing.
    protected void Pick(object value)
    {
      if (!Items.Contains(value))
        Items.Add(value);
      SelectedItem = value;
    }
  }

  public class ASProfileControl : SelectorComboBox
  {
    public ASProfileControl(List<string> filter) { }

    public string ProfileName
    {
      get { return (string)SelectedItem; }
      set { Pick(value); }
    }
  }

  public class WeldComboBox : SelectorComboBox
  {
    public int SelectedItemKey
    {
      get { return SelectedItem == null ? -1 : (int)SelectedItem; }
      set { Pick(value); }
    }
  }

  public class ASMaterialControl : SelectorComboBox
  {
    public string MaterialKey
    {
      get { return (string)SelectedItem; }
      set { Pick(value); }
    }
  }

  public class ComboBoxFromTable : SelectorComboBox
  {
    public event EventHandler Selected
    {
      add { Changed += value; }
      remove { Changed -= value; }
    }

    public string TableName { get; set; }

    public int SelectionKey
    {
      get { return SelectedItem == null ? -1 : (int)SelectedItem; }
      set { Pick(value); }
    }
  }

  public class BitmapImageLoader
  {
    public static readonly BitmapImageLoader Instance = new BitmapImageLoader();

    // The stand-in has no images: an Image given null stays blank.
    public ImageSource getBitmapImage(string imageResName, string resourceDllName, bool flag)
    {
      return null;
    }

    public ImageSource getBitmapImageFromDbId(int imageId)
    {
      return null;
    }
  }

  public static class DBUtils
  {
    // The stand-in keeps no cache to reset.
    public static void ResetCache() { }
  }
}
