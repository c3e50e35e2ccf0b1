using System.Windows.Forms;
using System.Drawing;

namespace torneTec.PlatformObjects.InterfaceSelection
{
  /// <summary>
  /// This is to be used internally when the HelpRequested event has to be raised.
  /// </summary>
  /// <remarks>
  /// Note that this class is meant to be internal. Do not use it outside this assembly.
  /// </remarks>
  class HelpIdEventArgs : HelpEventArgs
  {
    private int m_HelpId;

    /// <summary>
    /// Initializes a new instance of the <see cref="HelpIdEventArgs"/> class.
    /// </summary>
    /// <param name="mousePos">The mouse position.</param>
    /// <param name="helpId">The help id.</param>
    public HelpIdEventArgs(Point mousePos, int helpId)
      : base(mousePos)
    {
      m_HelpId = helpId;
    }

    /// <summary>
    /// Gets or sets the help id.
    /// </summary>
    /// <value>The help id.</value>
    public int HelpId
    {
      get { return m_HelpId; }
      // Settable so a handler can change the topic id before help is shown.
      set { m_HelpId = value; }
    }
  }
}
