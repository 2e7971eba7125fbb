/*
 * Defines a menu entry that pairs one RightPaneType value with its display text.
 */
using System;
using System.Collections.Generic;

namespace RenraTra
{
  //Table definition: List of function definitions
  public enum RightPaneType
  {
    ASF,
    EAE,
    SAE,
    ASFCV
  }
  public class AudioMenuList
  {
    public RightPaneType Type { get; set; }
    public string Text { get; set; }

    /// <summary>
    /// Stores both arguments without checks, so a null text is kept as given.
    /// </summary>
    public AudioMenuList(RightPaneType type, string text)
    {
      Type = type;
      Text = text;
    }
  }
}
