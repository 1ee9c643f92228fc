/*
 * A TextBox that reports edits through a bubbling ValueChanged routed event only when the user
 * presses Enter or the box loses focus, not on every keystroke. Typing calls ValidateInput(false),
 * which raises nothing, while Enter and focus loss call ValidateInput(true). All text is selected
 * whenever the box gets focus. Exceptions on these paths are caught and dropped, so a listener
 * that throws leaves the typed text in place.
 */
using System;
using Microsoft.Win32;

using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using Autodesk.AdvanceSteel.DotNetRoots.Units;

namespace ASSteelControls
{
    public class TextBoxWithoutUnits : TextBox
    {
        public TextBoxWithoutUnits()
        {
            GotFocus += TextBoxWithoutUnits_GotFocus;
            // Both logical and keyboard focus events run SelectAll, so the text is selected
            // however focus arrives.
            GotKeyboardFocus += TextBoxWithoutUnits_GotFocus;
            LostFocus += TextBoxWithoutUnits_LostFocus;
            TextChanged += TextBoxWithoutUnits_TextChanged;
            KeyDown += TextBoxWithoutUnits_KeyDown;
        }

        public event RoutedEventHandler ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }
        #region

        void RaiseValueChangedEvent()
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(TextBoxWithoutUnits.ValueChangedEvent);
            RaiseEvent(newEventArgs);
        }
        #endregion

        #region

        private void TextBoxWithoutUnits_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    ValidateInput(true);
                    // Focus is requested after the value has been sent, keeping the edit in this
                    // box.
                    Focus();
                }
            }
            catch (Exception ex)
            {

            }
        }
        #endregion

        #region

        private void TextBoxWithoutUnits_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                ValidateInput(false);
            }
            catch (Exception ex)
            {

            }

        }
        #endregion
        #region

        private void TextBoxWithoutUnits_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                ValidateInput(true);
            }
            catch (Exception ex)
            {

            }

        }
        #endregion



        #region
        private void TextBoxWithoutUnits_GotFocus(object sender, RoutedEventArgs e)
        {
            SelectAll();
        }
        #endregion
        public static readonly RoutedEvent ValueChangedEvent =
       EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble,
                                     typeof(RoutedEventHandler), typeof(TextBoxWithoutUnits));


        private void ValidateInput(bool updateText)
        {
            try
            {
                if (updateText)
                {
                    RaiseValueChangedEvent();
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Clearing the text fires TextChanged, which does not raise ValueChanged, so listeners
        /// learn of the empty value only on Enter or focus loss.
        /// </summary>
        public void Empty()
        {
            Text = "";
        }
    }
}
