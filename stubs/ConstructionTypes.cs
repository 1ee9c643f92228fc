// Stand-in for the host program's rule data types. The caller of a rule page hands in the IFiler.
namespace Autodesk.AdvanceSteel.ConstructionTypes
{
  public interface IFiler
  {
    object ReadItem(string name);
    void WriteItem(object value, string name);
  }

  public interface IRuleUIBuilder
  {
    enum eSelectorType
    {
      Profile,
      Material,
      Grade
    }
  }
}
