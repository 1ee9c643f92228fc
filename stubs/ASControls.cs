// Stand-in for the host program's ASControls assembly: plain WPF controls with no data of the
// host. A selector is a ComboBox that picks one value and raises its event on SelectionChanged; a
// value set from code is added to its items when missing.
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

  public class ASProfileControl : ComboBox
  {
    public ASProfileControl(List<string> filter)
    {
      SelectionChanged += (sender, e) => Changed?.Invoke(this, EventArgs.Empty);
    }

    public event EventHandler Changed;

    public string ProfileName
    {
      get { return (string)SelectedItem; }
      set { ComboBoxItems.Pick(this, value); }
    }
  }

  public class WeldComboBox : ComboBox
  {
    public WeldComboBox()
    {
      SelectionChanged += (sender, e) => Changed?.Invoke(this, EventArgs.Empty);
    }

    public event EventHandler Changed;

    public int SelectedItemKey
    {
      get { return SelectedItem == null ? -1 : (int)SelectedItem; }
      set { ComboBoxItems.Pick(this, value); }
    }
  }

  public class ASMaterialControl : ComboBox
  {
    public ASMaterialControl()
    {
      SelectionChanged += (sender, e) => Changed?.Invoke(this, EventArgs.Empty);
    }

    public event EventHandler Changed;

    public string MaterialKey
    {
      get { return (string)SelectedItem; }
      set { ComboBoxItems.Pick(this, value); }
    }
  }

  public class ComboBoxFromTable : ComboBox
  {
    public ComboBoxFromTable()
    {
      SelectionChanged += (sender, e) => Selected?.Invoke(this, EventArgs.Empty);
    }

    public event EventHandler Selected;

    public string TableName { get; set; }

    public int SelectionKey
    {
      get { return SelectedItem == null ? -1 : (int)SelectedItem; }
      set { ComboBoxItems.Pick(this, value); }
    }
  }

  internal static class ComboBoxItems
  {
    public static void Pick(ComboBox comboBox, object value)
    {
      if (!comboBox.Items.Contains(value))
        comboBox.Items.Add(value);
      comboBox.SelectedItem = value;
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
