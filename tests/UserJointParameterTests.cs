/*
 * Checks UserJointParameter's edit cycle and notifications: OnParamChanged fires once per
 * committed BeginEdit/EndEdit pair, CancelEdit restores the values held at the first BeginEdit,
 * and PropertyChanged fires only on a real change.
 */
using System.Collections.Generic;
using ASSteelControls;
using Xunit;

namespace ASSteelControls.Tests
{
  public class UserJointParameterTests
  {
    [Fact]
    public void CommittedEditRaisesOnParamChangedOnce()
    {
      var param = new UserJointParameter();
      int raised = 0;
      param.OnParamChanged += (sender, e) => raised++;

      // EndEdit with no open edit raises nothing.
      param.EndEdit();
      Assert.Equal(0, raised);

      param.BeginEdit();
      param.Value = "20";
      param.EndEdit();
      // A second EndEdit must not raise again.
      param.EndEdit();

      Assert.Equal(1, raised);
      Assert.Equal("20", param.Value);
    }

    [Fact]
    public void CancelledEditRestoresValuesFromFirstBeginEdit()
    {
      var param = new UserJointParameter { Name = "L", Value = "10", GUI = true, Page = "P1", Label = "Length" };
      int raised = 0;
      param.OnParamChanged += (sender, e) => raised++;

      param.BeginEdit();
      param.Name = "L2";
      param.Value = "30";
      // A nested BeginEdit takes no new snapshot, so the cancel restores L and 10, not L2 and 30.
      param.BeginEdit();
      param.GUI = false;
      param.Page = "P2";
      param.Label = "Width";
      param.CancelEdit();
      // EndEdit after a cancel has nothing to commit and raises nothing.
      param.EndEdit();

      Assert.Equal("L", param.Name);
      Assert.Equal("10", param.Value);
      Assert.True(param.GUI);
      Assert.Equal("P1", param.Page);
      Assert.Equal("Length", param.Label);
      Assert.Equal(0, raised);
    }

    [Fact]
    public void SetterRaisesPropertyChangedOnlyOnRealChange()
    {
      var param = new UserJointParameter { Name = "L" };
      var changed = new List<string>();
      param.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

      // Assigning the current value raises no PropertyChanged.
      param.Name = "L";
      param.Name = "W";

      Assert.Equal(new[] { "Name" }, changed);
    }
  }
}
