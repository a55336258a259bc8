/*
 * Three serializable types that add nothing beyond a constructor, and each constructor only passes
 * its element and string table to its base class.
 */
using System;
using System.Xml;
using System.Xml.Serialization;


using SolsaVio.Xml;


namespace SolsaVio
{
  [Serializable()]
  public class MessageBoxTheme : CompactWindowTheme
  {
    public MessageBoxTheme(UiElement e, StringTable st)
      : base(e, st)
    {
    }
  }
  [Serializable()]
  public class ProgressBarTheme : ThemeElement
  {
    public ProgressBarTheme(UiElement e, StringTable st)
      :base(e,st)
    {
    }
  }

  [Serializable]
  public class FlowLayout : BaseLayout
  {
    /// <summary>
    /// Takes an Xml.ElementLayout rather than the UiElement that the two theme constructors take.
    /// </summary>
    public FlowLayout(Xml.ElementLayout e, StringTable st)
      : base(e, st)
    {
    }
  }
}
