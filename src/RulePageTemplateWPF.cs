/*
 * Builds a rule settings window one grid row at a time. Each Add method places a label and an
 * input control and records, for that control, the ordered list of filer property names and value
 * types it edits. UpdateData supplies the IFiler and the IModelUpdater. When the window loads,
 * each control is filled from the filer. After that, each change event compares the control's
 * current value with the cached one, writes any changed values back under their property names and
 * asks the updater to rebuild the model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Autodesk.AdvanceSteel.ConstructionTypes;
using Autodesk.AdvanceSteel.DocumentManagement;
using Autodesk.AdvanceSteel.DotNetRoots.Units;
using ASControls;
using System.Windows;
using System.Windows.Controls;
using static Autodesk.AdvanceSteel.ConstructionTypes.IRuleUIBuilder;
using System.Windows.Media;

namespace ASSteelControls
{
    /// <summary>Partial implementation of IAutoRulePage.</summary>
    public partial class RulePageTemplateWPF : Window, IAutoRulePage, IDisposable
    {
        /// <summary>
        /// Links one filer property to a control: its name, the value last read or written for it,
        /// and the type used to parse text input. A control that edits several properties holds
        /// several of these in a list, in the order they were added.
        /// </summary>
        public class ControlData
        {
            public string _propName;
            public object _oldValue;
            public Type _type;
        }
        
        /// <summary>Constructor.</summary>
        public RulePageTemplateWPF(string resouceDllName, string imageResName)
        {
            // Both constructors set up the same empty state; with _nControls at 0 the first
            // control goes into grid row 0 and bolt rows give it a top margin of 5.
            _controlsProperties = new Dictionary<Control, List<ControlData>>();
            _filer = null;
            _updater = null;
            _nControls = 0;

            // InitializeComponent has to come before the image is assigned, because it creates
            // _imgCtrl and _mainGridCtrl from the XAML.
            InitializeComponent();

            _imgCtrl.Source = BitmapImageLoader.Instance.getBitmapImage(imageResName, resouceDllName, true);

            // Controls are filled from the filer only on Loaded, which expects all Add calls and
            // UpdateData to have run by then; until then they show their own defaults.
            this.Loaded += RulePageTemplateWPF_Loaded;
        }

       
        /// <summary>Constructor.</summary>
        public RulePageTemplateWPF(int nImageIdFromDB)
        {
            _controlsProperties = new Dictionary<Control, List<ControlData>>();
            _filer = null;
            _updater = null;
            _nControls = 0;

            InitializeComponent();

            _imgCtrl.Source = BitmapImageLoader.Instance.getBitmapImageFromDbId(nImageIdFromDB);

            this.Loaded += RulePageTemplateWPF_Loaded;
        }
        
        public int TitleId { get; set; }

        #region IRulePage.Methods
        /// <summary>
        /// Adds a full-width bolt picker that carries its label inside the control, so no separate
        /// TextBlock is written. Four properties are registered in a fixed order (type, material,
        /// diameter, set), and OnValueChanged and the Loaded handler rely on positions 0 to 3
        /// keeping that order.
        /// </summary>
        public void AddBoltSelector(string label, string typePropertyName, string materialPropertyName, string diameterPropertyName, string setPropertyName)
        {
            RowDefinition rowDef = new RowDefinition();
            rowDef.Height = GridLength.Auto;
            _mainGridCtrl.RowDefinitions.Add(rowDef);

            Control control = null;
            ASBoltControl boltControl = new ASBoltControl(ASBoltControl.BoltType.Bolt, label);
            control = boltControl;

            boltControl.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            boltControl.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            // Only the first control on the page gets a top margin; later bolt rows sit flush
            // against the row above.
            boltControl.Margin = new Thickness(5, _nControls == 0 ? 5 : 0, 0, 0);
            Grid.SetRow(boltControl, _nControls);
            Grid.SetColumnSpan(boltControl, 2);
            _mainGridCtrl.Children.Add(boltControl);

            boltControl.Changed += OnValueChanged;
            if (control != null)
            {
                var stringType = typeof(System.String);
                AddControlData(control, typePropertyName, stringType);
                AddControlData(control, materialPropertyName, stringType);
                AddControlData(control, diameterPropertyName, typeof(double));
                AddControlData(control, setPropertyName, stringType);
            }
        }

        /// <summary>
        /// Same layout as the bolt picker, but with the current document's units passed in and a
        /// fifth property, length, at position 4; that property is read and written only for the
        /// Anchor type.
        /// </summary>
        public void AddAnchorSelector(string label, string typePropertyName, string materialPropertyName, string diameterPropertyName, string setPropertyName, string lengthPropertyName)
        {
            RowDefinition rowDef = new RowDefinition();
            rowDef.Height = GridLength.Auto;
            _mainGridCtrl.RowDefinitions.Add(rowDef);

            Control control = null;
            UnitsSet unitsSet = null;
            // The database is opened only to copy its UnitsSet, and the using block disposes it
            // right after.
            using (OpenDatabase db = DocumentManager.GetCurrentDocument().CurrentDatabase) { unitsSet = db.Units; }

            ASBoltControl boltControl = new ASBoltControl(ASBoltControl.BoltType.Anchor, label, unitsSet);
            control = boltControl;

            boltControl.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            boltControl.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            boltControl.Margin = new Thickness(5, _nControls == 0 ? 5 : 0, 0, 0);
            Grid.SetRow(boltControl, _nControls);
            Grid.SetColumnSpan(boltControl, 2);
            _mainGridCtrl.Children.Add(boltControl);

            boltControl.Changed += OnValueChanged;
            if (control != null)
            {
                var stringType = typeof(System.String);
                AddControlData(control, typePropertyName, stringType);
                AddControlData(control, materialPropertyName, stringType);
                AddControlData(control, diameterPropertyName, typeof(double));
                AddControlData(control, setPropertyName, stringType);
                AddControlData(control, lengthPropertyName, typeof(double));
            }
        }

        /// <summary>
        /// Connector variant: only type, material and diameter are registered, so its list has
        /// three entries; OnValueChanged checks ControlType before reading positions 3 or 4.
        /// </summary>
        public void AddConnectorSelector(string label, string typePropertyName, string materialPropertyName, string diameterPropertyName)
        {
            RowDefinition rowDef = new RowDefinition();
            rowDef.Height = GridLength.Auto;
            _mainGridCtrl.RowDefinitions.Add(rowDef);

            Control control = null;
            UnitsSet unitsSet = null;
            using (OpenDatabase db = DocumentManager.GetCurrentDocument().CurrentDatabase) { unitsSet = db.Units; }

            ASBoltControl boltControl = new ASBoltControl(ASBoltControl.BoltType.Connector, label, unitsSet);
            control = boltControl;

            boltControl.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            boltControl.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            boltControl.Margin = new Thickness(5, _nControls == 0 ? 5 : 0, 0, 0);
            Grid.SetRow(boltControl, _nControls);
            Grid.SetColumnSpan(boltControl, 2);
            _mainGridCtrl.Children.Add(boltControl);

            boltControl.Changed += OnValueChanged;
            if (control != null)
            {
                var stringType = typeof(System.String);
                AddControlData(control, typePropertyName, stringType);
                AddControlData(control, materialPropertyName, stringType);
                AddControlData(control, diameterPropertyName, typeof(double));
            }
        }

        /// <summary>
        /// Writes the label in column 0 of the current row, then places the selector according to
        /// type. Profile and Grade advance _nControls first, so the control lands on an extra row
        /// below the label and spans both columns; Material sits beside the label in column 1.
        /// Example with _nControls at 0 and Profile: label at row 0, counter becomes 1, profile at
        /// row 1, then AddControlData raises the counter to 2. A type with no case adds only the
        /// label and leaves _nControls unchanged.
        /// </summary>
        public void AddSelector(IRuleUIBuilder.eSelectorType type, string label, string propertyName, IEnumerable<string> filter)
        {
            RowDefinition rowDef = new RowDefinition();
            rowDef.Height = GridLength.Auto;
            _mainGridCtrl.RowDefinitions.Add(rowDef);

            AddTextBlock(label);

            Control control = null;
            Type type_string = typeof(System.String);

            switch (type)
            {
                case IRuleUIBuilder.eSelectorType.Profile:
                    _nControls++;
                    RowDefinition rowDef1 = new RowDefinition();
                    rowDef1.Height = GridLength.Auto;
                    _mainGridCtrl.RowDefinitions.Add(rowDef1);

                    // filter is used only by the Profile case; it is copied with ToList, which
                    // throws on a null sequence.
                    ASProfileControl profileCtrl = new ASProfileControl(filter.ToList<string>());
                    control = profileCtrl;
                    profileCtrl.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    profileCtrl.Margin = new Thickness(5, 5, 0, 0);
                    Grid.SetRow(profileCtrl, _nControls);
                    Grid.SetColumnSpan(profileCtrl, 2);
                    _mainGridCtrl.Children.Add(profileCtrl);

                    profileCtrl.Changed += OnValueChanged;
                    break;
                case IRuleUIBuilder.eSelectorType.Material:
                    RowDefinition rowDef2 = new RowDefinition();
                    rowDef2.Height = GridLength.Auto;
                    _mainGridCtrl.RowDefinitions.Add(rowDef2);

                    WeldComboBox materialCtrl = new WeldComboBox();
                    control = materialCtrl;
                    materialCtrl.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    materialCtrl.Margin = new Thickness(5, 5, 0, 0);
                    Grid.SetRow(materialCtrl, _nControls);
                    Grid.SetColumn(materialCtrl, 1);
                    _mainGridCtrl.Children.Add(materialCtrl);

                    materialCtrl.Changed += OnValueChanged;
                    break;
                case IRuleUIBuilder.eSelectorType.Grade:
                    _nControls++;
                    RowDefinition rowDef3 = new RowDefinition();
                    rowDef3.Height = GridLength.Auto;
                    _mainGridCtrl.RowDefinitions.Add(rowDef3);

                    ASMaterialControl gradeCtrl = new ASMaterialControl();
                    control = gradeCtrl;
                    gradeCtrl.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    gradeCtrl.Margin = new Thickness(5, 5, 0, 0);
                    Grid.SetRow(gradeCtrl, _nControls);
                    Grid.SetColumnSpan(gradeCtrl, 2);
                    _mainGridCtrl.Children.Add(gradeCtrl);

                    gradeCtrl.Changed += OnValueChanged;
                    break;

            }

            if (control != null)
            {
                // Every selector kind registers one property; the recorded type is consulted only
                // for free-text input, so the written value comes from the control's own branch in
                // OnValueChanged.
                AddControlData(control, propertyName, type_string);
            }
        }

        /// <summary>
        /// Combo box filled from the named table; its SelectionKey is stored and restored as an
        /// int.
        /// </summary>
        public void AddSelectorCustom(string label, string propertyName, string TableName)
        {
            RowDefinition rowDef = new RowDefinition();
            rowDef.Height = GridLength.Auto;
            _mainGridCtrl.RowDefinitions.Add(rowDef);

            AddTextBlock(label);

            ComboBoxFromTable comboBox = new ComboBoxFromTable();

            comboBox.Margin = new Thickness(5, 5, 0, 0);
            Grid.SetRow(comboBox, _nControls);
            Grid.SetColumn(comboBox, 1);
            comboBox.TableName = TableName;
            _mainGridCtrl.Children.Add(comboBox);

            comboBox.Selected += OnValueChanged;

            AddControlData(comboBox, propertyName, typeof(int));
        }

        /// <summary>
        /// Plain ComboBox over the given items. The selected index, not the item itself, is written
        /// and read back, so the stored number depends on item order. propertyType is recorded, but
        /// the ComboBox branch of OnValueChanged does not use it.
        /// </summary>
        public void AddSelectorCustom(string label, string propertyName, Type propertyType, IEnumerable<string> items)
        {
            RowDefinition rowDef = new RowDefinition();
            rowDef.Height = GridLength.Auto;
            _mainGridCtrl.RowDefinitions.Add(rowDef);

            AddTextBlock(label);

            ComboBox comboBox = new ComboBox();

            comboBox.Margin = new Thickness(5, 5, 0, 0);
            Grid.SetRow(comboBox, _nControls);
            Grid.SetColumn(comboBox, 1);
            comboBox.ItemsSource = items;
            _mainGridCtrl.Children.Add(comboBox);

            comboBox.SelectionChanged += OnValueChanged;

            AddControlData(comboBox, propertyName, propertyType);
        }

        /// <summary>
        /// Free-text box. Its Text is parsed with the TypeDescriptor converter for propertyType
        /// each time it raises ValueChanged, which happens on Enter or focus loss rather than on
        /// every keystroke.
        /// </summary>
        public void AddTextBox(string label, string propertyName, Type propertyType)
        {
            RowDefinition rowDef = new RowDefinition();
            rowDef.Height = GridLength.Auto;
            _mainGridCtrl.RowDefinitions.Add(rowDef);

            AddTextBlock(label);

            TextBoxWithoutUnits textBox = new TextBoxWithoutUnits();

            textBox.Margin = new Thickness(5, 5, 0, 0);
            Grid.SetRow(textBox, _nControls);
            Grid.SetColumn(textBox, 1);
            _mainGridCtrl.Children.Add(textBox);

            textBox.ValueChanged += OnValueChanged;

            AddControlData(textBox, propertyName, propertyType);
        }

        /// <summary>
        /// Unit-aware box: the write-back uses its DoubleValue, and on load the filer value must
        /// unbox as a double.
        /// </summary>
        public void AddTextBox(string label, string propertyName, Type propertyType, Unit.eUnitType unitType)
        {
            RowDefinition rowDef = new RowDefinition();
            rowDef.Height = GridLength.Auto;
            _mainGridCtrl.RowDefinitions.Add(rowDef);

            AddTextBlock(label);

            TextBoxWithUnits textBox = new TextBoxWithUnits(unitType);

            textBox.Margin = new Thickness(5, 5, 0, 0);
            Grid.SetRow(textBox, _nControls);
            Grid.SetColumn(textBox, 1);
            _mainGridCtrl.Children.Add(textBox);

            textBox.ValueChanged += OnValueChanged;

            AddControlData(textBox, propertyName, propertyType);
        }

        public void AddCheckBox(string label, string propertyName)
        {
            RowDefinition rowDef = new RowDefinition();
            rowDef.Height = GridLength.Auto;
            _mainGridCtrl.RowDefinitions.Add(rowDef);

            AddTextBlock(label);

            CheckBoxControl checkBox = new CheckBoxControl();

            checkBox.Margin = new Thickness(5, 5, 0, 0);
            Grid.SetRow(checkBox, _nControls);
            Grid.SetColumn(checkBox, 1);
            _mainGridCtrl.Children.Add(checkBox);

            checkBox.ValueChanged += OnValueChanged;

            // The check state is kept as an int, 1 for checked and 0 otherwise, so an
            // indeterminate box (IsChecked null) is written as 0.
            AddControlData(checkBox, propertyName, typeof(int));
        }
        /// <summary>
        /// Stores the filer and the optional updater used by the load and change handlers; it has
        /// to run before the window loads, because the Loaded handler reads from _filer without a
        /// null check.
        /// </summary>
        public void UpdateData(IFiler ruleData, IModelUpdater updater)
        {
            _filer = ruleData;
            _updater = updater;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Shared handler for every control's change event. It looks up the control's property
        /// list, reads the current value by exact runtime type, and compares it with the cached
        /// _oldValue using Object.Equals, so a boxed int never equals a boxed double. Values
        /// collected in propValue line up by index with listData, so propValue[i] is written under
        /// listData[i]._propName. A control missing from the map, or whose type matches no branch
        /// exactly, writes nothing.
        /// </summary>
        private void OnValueChanged(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            List<ControlData> listData = null;

            if (_controlsProperties.TryGetValue(control, out listData) && listData != null)
            {
                bool modified = false;

                List<object> propValue = new List<object>();

                Type type = control.GetType();
                if (type == typeof(TextBoxWithUnits))
                {
                    double doubleValue = ((TextBoxWithUnits)control).DoubleValue;
                    if (!Object.Equals(listData.First<ControlData>()._oldValue, doubleValue))
                    {
                        modified = true;
                        propValue.Add(doubleValue);
                    }
                }
                else if (type == typeof(TextBoxWithoutUnits))
                {
                    string textValue = ((TextBoxWithoutUnits)control).Text;

                    // The text is converted to the recorded type before the comparison, so for an
                    // int property "12" becomes 12 and matches a stored 12. Text the converter
                    // cannot parse throws up to RaiseEvent in TextBoxWithoutUnits, whose catch
                    // discards it, so nothing is written.
                    object convertValue = TypeDescriptor.GetConverter(listData.First<ControlData>()._type).ConvertFromString(textValue);
                    if (!Object.Equals(listData.First<ControlData>()._oldValue, convertValue))
                    {
                        modified = true;
                        propValue.Add(convertValue);
                    }
                }
                else if (type == typeof(ASControls.ComboBoxFromTable))
                {
                    int selectedId = ((ComboBoxFromTable)control).SelectionKey;
                    if (!Object.Equals(listData.First<ControlData>()._oldValue, selectedId))
                    {
                        modified = true;
                        propValue.Add(selectedId);
                    }
                }
                else if (type == typeof(System.Windows.Controls.ComboBox))
                {
                    int selectedId = ((ComboBox)control).SelectedIndex;
                    if (!Object.Equals(listData.First<ControlData>()._oldValue, selectedId))
                    {
                        modified = true;
                        propValue.Add(selectedId);
                    }
                }
                else if (type == typeof(ASControls.ASProfileControl))
                {
                    string selectedText = ((ASProfileControl)control).ProfileName;
                    if (!Object.Equals(listData.First<ControlData>()._oldValue, selectedText))
                    {
                        modified = true;
                        propValue.Add(selectedText);
                    }
                }
                else if (type == typeof(ASControls.WeldComboBox))
                {
                    int selectedId = ((WeldComboBox)control).SelectedItemKey;
                    if (!Object.Equals(listData.First<ControlData>()._oldValue, selectedId))
                    {
                        modified = true;
                        propValue.Add(selectedId);
                    }
                }                
                else if (type == typeof(ASControls.ASMaterialControl))
                {
                    string selectedText = ((ASMaterialControl)control).MaterialKey;
                    if (!Object.Equals(listData.First<ControlData>()._oldValue, selectedText))
                    {
                        modified = true;
                        propValue.Add(selectedText);
                    }
                }
                else if (type == typeof(ASControls.ASBoltControl))
                {
                    var boltControl = (ASBoltControl)control;
                    // A difference in any one bolt field writes all of them. Set is compared only
                    // for Bolt and Anchor, and Length only for Anchor; the short-circuit keeps
                    // listData[3] and listData[4] from being indexed for types whose lists are
                    // shorter.
                    if (!Object.Equals(listData[0]._oldValue, boltControl.Type)
                        || !Object.Equals(listData[1]._oldValue, boltControl.Material)
                        || !Object.Equals(listData[2]._oldValue, boltControl.Diameter)
                        || ((boltControl.ControlType != ASBoltControl.BoltType.Connector) && !Object.Equals(listData[3]._oldValue, boltControl.Set))
                        || ((boltControl.ControlType == ASBoltControl.BoltType.Anchor) && !Object.Equals(listData[4]._oldValue, boltControl.Length)))
                    {
                        modified = true;
                        propValue.Add(boltControl.Type);
                        propValue.Add(boltControl.Material);
                        propValue.Add(boltControl.Diameter);
                        // Connector contributes three values, Bolt four and Anchor five, matching
                        // how many entries each registered.
                        if (boltControl.ControlType == ASBoltControl.BoltType.Bolt)
                        {
                            propValue.Add(boltControl.Set);
                        }
                        else if (boltControl.ControlType == ASBoltControl.BoltType.Anchor)
                        {
                            propValue.Add(boltControl.Set);
                            propValue.Add(boltControl.Length);
                        }
                    }
                }
                else if (type == typeof(CheckBoxControl))
                {
                    var newValue = ((CheckBoxControl)control).IsChecked == true ? 1 : 0;
                    if (!Object.Equals(listData.First<ControlData>()._oldValue, newValue))
                    {
                        modified = true;
                        propValue.Add(newValue);
                    }
                }

                // Each written value also replaces _oldValue, so a repeated event with an
                // unchanged value is ignored. The model is rebuilt once per change, after all
                // properties are written.
                if (modified)
                {
                    for (int i = 0; i < propValue.Count; i++)
                    {
                        _filer.WriteItem(propValue[i], listData[i]._propName);
                        listData[i]._oldValue = propValue[i];
                    }

                    if(_updater != null)
                    {
                        _updater.UpdateModel(_filer);
                    }
                }
            }
        }
        /// <summary>
        /// Fills each control from the filer. Only the first property is read for every control;
        /// bolt controls read their remaining ones inside their branch. A null first value leaves
        /// the control at its default and, for bolts, skips reading the rest.
        /// </summary>
        private void RulePageTemplateWPF_Loaded(object sender, RoutedEventArgs e)
        {
            foreach (var control in _controlsProperties.Keys)
            {
                List<ControlData> listData = null;
                if (_controlsProperties.TryGetValue(control, out listData))
                {
                    listData[0]._oldValue = _filer.ReadItem(listData[0]._propName);
                }

                if (listData != null && listData[0]._oldValue != null)
                {
                    // The casts below unbox, so the filer has to return exactly the double, int or
                    // string each branch expects.
                    Type type = control.GetType();
                    if (type == typeof(TextBoxWithUnits))
                    {
                        ((TextBoxWithUnits)control).DoubleValue = (double)listData[0]._oldValue;
                    }
                    else if (type == typeof(TextBoxWithoutUnits))
                    {
                        ((TextBoxWithoutUnits)control).Text = listData[0]._oldValue.ToString();
                    }
                    else if (type == typeof(ASControls.ComboBoxFromTable))
                    {
                        ((ComboBoxFromTable)control).SelectionKey = (int)listData[0]._oldValue;
                    }
                    else if (type == typeof(System.Windows.Controls.ComboBox))
                    {
                        ((ComboBox)control).SelectedIndex = (int)listData[0]._oldValue;
                    }
                    else if (type == typeof(ASControls.ASProfileControl))
                    {
                        ((ASProfileControl)control).ProfileName = (string)listData[0]._oldValue;
                    }
                    else if (type == typeof(ASControls.WeldComboBox))
                    {
                        ((WeldComboBox)control).SelectedItemKey = (int)listData[0]._oldValue;
                    }
                    else if (type == typeof(ASControls.ASMaterialControl))
                    {
                        ((ASMaterialControl)control).MaterialKey = (string)listData[0]._oldValue;
                    }
                    else if (type == typeof(ASControls.ASBoltControl))
                    {
                        var boltControl = (ASBoltControl)control;

                        listData[1]._oldValue = _filer.ReadItem(listData[1]._propName);
                        listData[2]._oldValue = _filer.ReadItem(listData[2]._propName);
                        if (boltControl.ControlType == ASBoltControl.BoltType.Bolt)
                        {
                            listData[3]._oldValue = _filer.ReadItem(listData[3]._propName);
                            boltControl.SetDefaultValues((string)listData[0]._oldValue, (string)listData[1]._oldValue, (double)listData[2]._oldValue, (string)listData[3]._oldValue, 0.0);
                        }
                        else if (boltControl.ControlType == ASBoltControl.BoltType.Anchor)
                        {
                            listData[3]._oldValue = _filer.ReadItem(listData[3]._propName);
                            listData[4]._oldValue = _filer.ReadItem(listData[4]._propName);
                            boltControl.SetDefaultValues((string)listData[0]._oldValue, (string)listData[1]._oldValue, (double)listData[2]._oldValue, (string)listData[3]._oldValue, (double)listData[4]._oldValue);
                        }
                        else
                        {
                            // A Connector has no set or length entries, so an empty set and a zero
                            // length are passed instead.
                            boltControl.SetDefaultValues((string)listData[0]._oldValue, (string)listData[1]._oldValue, (double)listData[2]._oldValue, "", 0.0);
                        }
                    }
                    else if (type == typeof(CheckBoxControl))
                    {
                        ((CheckBoxControl)control).IsChecked = (int)listData[0]._oldValue == 1 ? true : false;
                    }                    
                }
            }
        }

        /// <summary>
        /// Places the label in column 0 of the current row without advancing _nControls, so the
        /// control added next shares that row.
        /// </summary>
        private void AddTextBlock(string label)
        {
            TextBlock textBlock = new TextBlock();
            textBlock.Text = label;
            textBlock.Margin = new Thickness(5,5,0,0);
            Grid.SetRow(textBlock, _nControls);
            Grid.SetColumn(textBlock, 0);
            _mainGridCtrl.Children.Add(textBlock);
        }

        /// <summary>
        /// Attaches a property to a control. The first property for a control creates its list and
        /// advances _nControls to the next grid row. Later properties for the same control are
        /// appended without moving the row, which is how bolt pickers hold several properties on
        /// one row.
        /// </summary>
        private void AddControlData(Control ctrl, string propertyName, Type type)
        {
            ControlData data = new ControlData();
            data._propName = propertyName;
            data._type = type;
            
            if (!_controlsProperties.Keys.Contains(ctrl))
            {
                _controlsProperties.Add(ctrl, new List<ControlData>() { data });
                _nControls++;
            }
            else
            {
                _controlsProperties[ctrl].Add(data);
            }
        }
        #endregion
        /// <summary>
        /// Resets the DBUtils cache; event handlers and the control map are left as they are.
        /// </summary>
        public void Dispose()
        {
            DBUtils.ResetCache();
        }

        /// <summary>
        /// Row index where the next label or control is placed; the Profile and Grade selectors
        /// also advance it to put their control below the label.
        /// </summary>
        private int _nControls;
        /// <summary>
        /// For each control, the properties it edits in registration order; that order is the index
        /// used by the load and change handlers.
        /// </summary>
        private Dictionary<Control, List<ControlData>> _controlsProperties;
        /// <summary>
        /// Set by UpdateData and null until then.
        /// </summary>
        private IFiler _filer;
        /// <summary>
        /// May stay null, in which case values are written to the filer without a model update.
        /// </summary>
        private IModelUpdater _updater;
    }
}
