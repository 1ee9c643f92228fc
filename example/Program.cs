/*
 * Plays the host: fills a dictionary-backed rule data under the names the rule page's controls are
 * bound to, builds the page with text boxes, a check box, a selector and a bolt selector, then
 * hands it the data and a model updater and shows it modally. RuleData records each write so that
 * ModelUpdater can print those writes and then forget them. A joint page then shows three
 * parameters and prints the name of whatever it reports as selected.
 */
using System;
using System.Collections.Generic;
using ASSteelControls;
using Autodesk.AdvanceSteel.ConstructionTypes;
using Autodesk.AdvanceSteel.DotNetRoots.Units;

namespace Example
{
  /// <summary>
  /// Does the host program's part: hands a rule page its rule data and a model updater, then shows
  /// a joint's parameters.
  /// </summary>
  static class Program
  {
    /// <summary>
    /// WPF windows need a single-threaded apartment, so Main must run as STA.
    /// </summary>
    [STAThread]
    static void Main()
    {
      var ruleData = new RuleData();
      // Each key here is a data name passed to an Add call below; UseStiffener and Side hold ints,
      // BoltDiameter a double.
      ruleData.Values["Thickness"] = 12.0;
      ruleData.Values["Note"] = "Base plate";
      ruleData.Values["UseStiffener"] = 1;
      ruleData.Values["Side"] = 0;
      ruleData.Values["BoltType"] = "HS";
      ruleData.Values["BoltMaterial"] = "8.8";
      ruleData.Values["BoltDiameter"] = 20.0;
      ruleData.Values["BoltSet"] = "Standard";

      // The using block disposes the page once ShowDialog returns.
      using (var page = new RulePageTemplateWPF(0))
      {
        page.AddTextBox("Thickness", "Thickness", typeof(double), Unit.eUnitType.Length);
        page.AddTextBox("Note", "Note", typeof(string));
        page.AddCheckBox("Stiffener", "UseStiffener");
        page.AddSelectorCustom("Side", "Side", typeof(int), new[] { "Left", "Right" });
        page.AddBoltSelector("Bolts", "BoltType", "BoltMaterial", "BoltDiameter", "BoltSet");
        page.UpdateData(ruleData, new ModelUpdater());
        page.ShowDialog();
      }

      var parameters = new UserJointParameterCollection
      {
        new UserJointParameter { Name = "PlateThickness", Value = "12", DrivenObj = "Plate", Order = 2, GUI = true, Page = "Plate", Label = "Thickness" },
        new UserJointParameter { Name = "PlateWidth", Value = "200", DrivenObj = "Plate", Order = 1 },
        new UserJointParameter { Name = "BoltCount", Value = "4", DrivenObj = "Bolts", Order = 1 }
      };
      var jointPage = new UserJointPageWpf();
      // A sender that is not a UserJointParameter prints "nothing".
      jointPage.OnSelChanged += (sender, e) =>
        Console.WriteLine("Selected: " + (sender is UserJointParameter param ? param.Name : "nothing"));
      jointPage.SetParameters(parameters);
      jointPage.ShowDialog();
    }
  }

  /// <summary>
  /// Rule data over a dictionary; it remembers the names written since the last model update.
  /// </summary>
  class RuleData : IFiler
  {
    public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
    /// <summary>
    /// Keeps names in write order with repeats, so a name written twice is printed twice.
    /// </summary>
    public readonly List<string> Written = new List<string>();

    public object ReadItem(string name)
    {
      object value;
      // An unknown name reads as null.
      return Values.TryGetValue(name, out value) ? value : null;
    }

    public void WriteItem(object value, string name)
    {
      Values[name] = value;
      Written.Add(name);
    }
  }

  class ModelUpdater : IModelUpdater
  {
    public void UpdateModel(IFiler ruleData)
    {
      // Accepts only RuleData; any other IFiler makes this cast throw.
      var data = (RuleData)ruleData;
      foreach (string name in data.Written)
        Console.WriteLine("UpdateModel: " + name + " = " + data.Values[name]);
      // Clearing means the next update prints only names written after this one.
      data.Written.Clear();
    }
  }
}
