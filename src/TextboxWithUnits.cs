/*
 * A WPF text box that stores a double and shows it formatted through the current document's unit
 * set for a single unit type. While the user types, TextChanged only moves the stored value along
 * with the text. On Enter or when focus is lost, the text is rewritten from the value and a
 * bubbling ValueChanged event is raised. Input the unit set rejects, or a leading minus when
 * negatives are disallowed, falls back to the last accepted value.
 */
using Autodesk.AdvanceSteel.DocumentManagement;
using Autodesk.AdvanceSteel.DotNetRoots.Units;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace ASSteelControls
{
  public class TextBoxWithUnits : TextBox
  {
    public TextBoxWithUnits() : this(default(Unit.eUnitType)) { }

    /// <summary>
    /// The unit set is read from the current document's database only here, so its formatting stays
    /// fixed for the life of the control.
    /// </summary>
    public TextBoxWithUnits(Unit.eUnitType ut)
    {
      MyUnitType = ut;
      using (OpenDatabase acdb = DocumentManager.GetCurrentDocument().CurrentDatabase)
        MyUnits = acdb.Units;

      DoubleValue = 0;
      AllowNegativeValues = true;

      // The handlers are attached after the first DoubleValue assignment, so the initial Text
      // write runs no validation.
      GotFocus += TextBoxWithUnits_GotFocus;
      GotKeyboardFocus += TextBoxWithUnits_GotFocus;
      LostFocus += TextBoxWithUnits_LostFocus;
      TextChanged += TextBoxWithUnits_TextChanged;
      KeyDown += TextBoxWithUnits_KeyDown;
    }

    /// <summary>
    /// Holds the exact value, while Text may show a rounded display of it.
    /// </summary>
    private double CurrentValue;
    public double
    DoubleValue
    {
      get { return CurrentValue; }
      set
      {
        if (MyUnits != null)
          Text = MyUnits.GetUnit(MyUnitType).GetDisplayString(value, false, false, false);
        else
          Text = value.ToString();
        // Set after Text, whose TextChanged re-parses the display text and would round the value.
        CurrentValue = value;
      }
    }

    /// <summary>
    /// When false, ValidateInput rejects any text whose trimmed form starts with "-".
    /// </summary>
    public bool AllowNegativeValues;


    public static readonly RoutedEvent ValueChangedEvent =
        EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble,
        typeof(RoutedEventHandler), typeof(TextBoxWithUnits));

    public event RoutedEventHandler ValueChanged
    {
      add { AddHandler(ValueChangedEvent, value); }
      remove { RemoveHandler(ValueChangedEvent, value); }
    }

    private void RaiseValueChangedEvent()
    {
      RoutedEventArgs args = new RoutedEventArgs(ValueChangedEvent);
      RaiseEvent(args);
    }

    private UnitsSet MyUnits;

    private Unit.eUnitType MyUnitType;



    /// <summary>
    /// Enter commits the same way losing focus does. Exceptions from validation are swallowed so a
    /// key press never throws.
    /// </summary>
    private void TextBoxWithUnits_KeyDown(object sender, KeyEventArgs e)
    {
      try
      {
        if (e.Key == Key.Enter)
        {
          ValidateInput(true);
          Focus();
        }
      }
      catch (Exception) { }
    }

    private void TextBoxWithUnits_TextChanged(object sender, TextChangedEventArgs e)
    {
      try
      {
        ValidateInput(false);
      }
      catch (Exception) { }
    }

    private void TextBoxWithUnits_LostFocus(object sender, RoutedEventArgs e)
    {
      try
      {
        ValidateInput(true);
      }
      catch (Exception) { }
    }

    /// <summary>
    /// Both focus events select all the text, so typing replaces the whole value.
    /// </summary>
    private void TextBoxWithUnits_GotFocus(object sender, RoutedEventArgs e)
    {
      this.SelectAll();
    }

   
    /// <summary>
    /// updateText is false for keystrokes and true for commits. For example, if CurrentValue is
    /// 2.345 and the box still shows the display string for it, a commit keeps 2.345 rather than
    /// re-parsing the shorter text.
    /// </summary>
    private void ValidateInput(bool updateText)
    {
      try
      {
        if ((MyUnits == null || MyUnits.GetUnit(MyUnitType).IsValid(this.Text))
          && (AllowNegativeValues || !this.Text.Trim().StartsWith("-")))
        {
          if (MyUnits != null)
          {
            // While typing, only CurrentValue changes. Writing Text here would raise TextChanged
            // again and reformat the text under the caret. A commit of the unchanged display text
            // keeps the exact value, which the display may round.
            if (updateText)
              DoubleValue = Text == MyUnits.GetUnit(MyUnitType).GetDisplayString(CurrentValue, false, false, false)
                ? CurrentValue : MyUnits.GetUnit(MyUnitType).GetDoubleValue(Text);
            else
              CurrentValue = MyUnits.GetUnit(MyUnitType).GetDoubleValue(Text);
          }
          else
          {
            // Without a unit set, plain double parsing is used, and text that fails to parse is
            // replaced by the stored value.
            double v = 0;
            if (double.TryParse(this.Text, out v))
            {
              if (updateText)
                DoubleValue = v;
              else
                CurrentValue = v;
            }
            else
              Text = CurrentValue.ToString();
          }

          if (updateText)
            RaiseValueChangedEvent();
        }
        else
        {
          // On a commit of rejected text, the box is redrawn from the last accepted value.
          if (updateText)
            DoubleValue = DoubleValue; //update text base on previous valid value
          else
            CurrentValue = DoubleValue;
        }
      }
      catch (Exception) { }
    }

    /// <summary>
    /// CurrentValue is left as it is. The TextChanged validation that follows decides what the box
    /// ends up showing.
    /// </summary>
    public void Empty()
    {
      Text = "";
    }
  }
}
