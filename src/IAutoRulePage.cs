using Autodesk.AdvanceSteel.DotNetRoots.Units;
using Autodesk.AdvanceSteel.ConstructionTypes;
using System.Collections.Generic;
using System;

namespace ASSteelControls
{
  /// <summary>
  /// Contract for a rule dialog page. A page is built by calling the Add methods, and each one ties
  /// a label to one or more property names of the rule data. The TextBox overload with a unit type
  /// shows the value in drawing units; the other takes only the value type. The bolt, anchor and
  /// connector selectors take one property name for each linked value: type, material, diameter
  /// and, where present, set and length. AddSelector uses the filter strings to narrow the choices
  /// for the given selector type. UpdateData receives the rule data together with a model updater,
  /// so the page fills its controls from that data and has what it needs to apply changes.
  /// </summary>
  public interface IAutoRulePage
  {
    /// <summary>
    /// Property for the Automatic Rule Page Title ID overridden from base class. 
    /// </summary>
    int TitleId { get; set; }

    /// <summary>
    /// Function to aad the textBox on the UI.
    /// </summary>
    /// <param name="label"> Label string to eb shwon besides the TextBox.</param>
    /// <param name="propertyName"> Property Name of the object/param thats value needs to be shown in the TextBox.</param>
    /// <param name="propertyType">Type of the Parameter.</param>
    void AddTextBox( string label, string propertyName, Type propertyType);
    /// <summary>
    /// Function to aad the textBox on the UI.
    /// </summary>
    /// <param name="label"> Label string to eb shwon besides the TextBox.</param>
    /// <param name="propertyName"> Property Name of the object/param thats value needs to be shown in the TextBox.</param>
    /// <param name="propertyType">Type of the Parameter.</param>
    /// <param name="unitType">Unit Type of the Parameter.</param>
    void AddTextBox( string label, string propertyName, Type propertyType, Unit.eUnitType unitType);

    /// <summary>
    /// Function to add selector for the custom table/data.
    /// </summary>
    /// <param name="label">Label string to be shown besides the TextBox.</param>
    /// <param name="propertyName"> Property Name of the object/param thats value needs to be shown in the TextBox.</param>
    /// <param name="TableName">Name of the table from wgich the data needs to be drawn.</param>
    void AddSelectorCustom( string label, string propertyName, string TableName);

    /// <summary>
    /// Function to add custom selector where the list needs to be added manually/made at run time.
    /// </summary>
    /// <param name="label">Label string to be shown besides the TextBox.</param>
    /// <param name="propertyName">Name of the Param to be shown.</param>
    /// <param name="propertyType">Type of the propert.</param>
    /// <param name="items">List of strings to be shown in the selector.</param>
    void AddSelectorCustom(string label, string propertyName, Type propertyType, IEnumerable<string> items);

    /// <summary>
    /// Function to add selector to the dialog
    /// </summary>
    /// <param name="label">Label string to be shown besides the TextBox.</param>
    /// <param name="propertyName">Property name of the object/param thats value needs to be shown in the TextBox.</param>
    /// <param name="filter">List of strings for the custom filter.</param>
    void AddSelector(IRuleUIBuilder.eSelectorType type, string label, string propertyName, IEnumerable<string> filter);

    /// <summary>
    /// Adds BoltSet aware selector.
    /// </summary>
    /// <param name="label">Label string to be shown besides the TextBox.</param>
    /// <param name="typePropertyName">Property name of the object/param thats value needs to be shown in the TextBox.</param>
    /// <param name="materialPropertyName">Property name of the material object/param thats value needs to be shown in the TextBox.</param>
    /// <param name="diameterPropertyName">Property name of the diameter object/param thats value needs to be shown in the TextBox.</param>
    /// <param name="setPropertyName">Property name of the set object/param thats value needs to be shown in the TextBox.</param>
    void AddBoltSelector(string label, string typePropertyName, string materialPropertyName, string diameterPropertyName, string setPropertyName);

    /// <summary>
    /// Adds AnchorSet aware selector.
    /// </summary>
    /// <param name="label">Label string to be shown besides the TextBox.</param>
    /// <param name="typePropertyName">Property name of the object/param thats value needs to be shown in the TextBox.</param>
    /// <param name="materialPropertyName">Property name of the material object/param thats value needs to be shown in the TextBox.</param>
    /// <param name="diameterPropertyName">Property name of the diameter object/param thats value needs to be shown in the TextBox.</param>
    /// <param name="setPropertyName">Property name of the set object/param thats value needs to be shown in the TextBox.</param>
    /// <param name="lengthPropertyName">Property name of the length object/param thats value needs to be shown in the TextBox.</param>
    void AddAnchorSelector(string label, string typePropertyName, string materialPropertyName, string diameterPropertyName, string setPropertyName, string lengthPropertyName);

    /// <summary>
    /// Adds ConnectorSet aware selector.
    /// </summary>
    /// <param name="label">Label string to be shown besides the TextBox.</param>
    /// <param name="typePropertyName">Property name of the object/param thats value needs to be shown in the TextBox.</param>
    /// <param name="materialPropertyName">Property name of the material object/param thats value needs to be shown in the TextBox.</param>
    /// <param name="diameterPropertyName">Property name of the diameter object/param thats value needs to be shown in the TextBox.</param>
    void AddConnectorSelector(string label, string typePropertyName, string materialPropertyName, string diameterPropertyName);

    /// <summary>
    /// Adds check box on UI.
    /// </summary>
    /// <param name="label">Label string to be shown besides the TextBox.</param>
    /// <param name="propertyName">Property name of the object/param thats value needs to be shown in the TextBox.</param>
    void AddCheckBox( string label, string propertyName);

    /// <summary>
    /// Update function to update/provide the selected values and intializations in the UI.
    /// </summary>
    /// <param name="updater">Model to access the UI.</param>
    void UpdateData(IFiler ruleData, IModelUpdater updater);
  }

  /// <summary>
  /// Applies rule data to the model. A page gets it only as an argument of UpdateData.
  /// </summary>
  public interface IModelUpdater
  {
    /// <summary>
    /// Takes the same IFiler rule data that pages read in UpdateData.
    /// </summary>
    void UpdateModel(IFiler ruleData);
  }
}
