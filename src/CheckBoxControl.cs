/*
 * A CheckBox that turns each user click into a bubbling ValueChanged routed event, raised after
 * the click has already toggled IsChecked. Listeners attach through the ValueChanged wrapper,
 * which forwards to AddHandler and RemoveHandler. After raising the event, the click handler takes
 * focus.
 */
using System;
using Microsoft.Win32;

using System.Windows.Controls;
using System.Windows;
using Autodesk.AdvanceSteel.DotNetRoots.Units;
using ASControls;

namespace ASSteelControls
{
    public class CheckBoxControl : CheckBox
    {
        public CheckBoxControl()
        {
            Click += CheckBoxControl_Click;
        }

        public event RoutedEventHandler ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        #region

        void RaiseValueChangedEvent()
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(CheckBoxControl.ValueChangedEvent);
            RaiseEvent(newEventArgs);
        }
        #endregion
        /// <summary>
        /// The event is registered once for the type, with CheckBoxControl as owner; bubbling lets
        /// an ancestor element handle it as well as the box itself.
        /// </summary>
        public static readonly RoutedEvent ValueChangedEvent =
       EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble,
                                     typeof(RoutedEventHandler), typeof(CheckBoxControl));


        #region

        private void CheckBoxControl_Click(object sender, RoutedEventArgs e)
        {
          
            // When a ValueChanged handler throws, the click is undone so the box keeps showing the
            // stored value.
            try
            {
                RaiseValueChangedEvent();
                Focus();
            }
            catch (Exception)
            {
                // Negating IsChecked restores the state from before the click, and Focus is
                // skipped on this path.
                IsChecked = !IsChecked;
            }

        }
        #endregion


    }
}
