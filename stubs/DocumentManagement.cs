// Stand-in for the host program's document API: the current document gives a database whose
// Units is a units set.
using System;
using Autodesk.AdvanceSteel.DotNetRoots.Units;

namespace Autodesk.AdvanceSteel.DocumentManagement
{
  public static class DocumentManager
  {
    public static Document GetCurrentDocument()
    {
      return new Document();
    }
  }

  public class Document
  {
    public OpenDatabase CurrentDatabase
    {
      get { return new OpenDatabase(); }
    }
  }

  public class OpenDatabase : IDisposable
  {
    public UnitsSet Units
    {
      get { return new UnitsSet(); }
    }

    public void Dispose() { }
  }
}
