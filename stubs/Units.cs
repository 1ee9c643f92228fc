// Stand-in for the host program's units API: formats and parses doubles with the current culture.
using System.Globalization;

namespace Autodesk.AdvanceSteel.DotNetRoots.Units
{
  public class Unit
  {
    public enum eUnitType
    {
      Length
    }

    /// <summary>
    /// The three formatting flags of the host are ignored here.
    /// </summary>
    public string GetDisplayString(double value, bool flag1, bool flag2, bool flag3)
    {
      return value.ToString(CultureInfo.CurrentCulture);
    }

    public bool IsValid(string text)
    {
      double value;
      return double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value);
    }

    public double GetDoubleValue(string text)
    {
      return double.Parse(text, NumberStyles.Float, CultureInfo.CurrentCulture);
    }
  }

  public class UnitsSet
  {
    public Unit GetUnit(Unit.eUnitType unitType)
    {
      return new Unit();
    }
  }
}
