/*
 * TreeView that cuts flicker by painting double-buffered in a composited window. Once its handle
 * exists, it applies native extended styles for double buffering and fading expand buttons, sets
 * the background color and can switch to the explorer theme.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Security.Permissions;
using AK.Utility;
using AK.WinForms.Utility;
using System.Windows.Forms.VisualStyles;

namespace WordsBrowser
{
  public class NoFlickTreeView : TreeView
  {
    public NoFlickTreeView()
    {
      SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

      // When OS.IsWinVista is false, the control takes over its own painting.
      if (!OS.IsWinVista)
      {
        SetStyle(ControlStyles.UserPaint, true);
      }
    }

    private bool FExplorerTheme;
    private bool FFadePlusMinus;

    [DefaultValue(false)]
    public bool FadePlusMinus
    {
      get
      {
        return this.FFadePlusMinus;
      }

      set
      {
        if (this.FFadePlusMinus != value)
        {
          this.FFadePlusMinus = value;
          UpdateExtendedStyles();
        }
      }
    }

    /// <summary>
    /// Nothing is sent before the handle exists; OnHandleCreated calls this again later.
    /// </summary>
    private void UpdateExtendedStyles()
    {
      if (IsHandleCreated)
      {
        ControlUtils.TVS_EX styles = 0;

        if (DoubleBuffered)
        {
          styles |= ControlUtils.TVS_EX.DOUBLEBUFFER;
        }

        if (FadePlusMinus)
        {
          styles |= ControlUtils.TVS_EX.FADEINOUTEXPANDOS;
        }

        // The mask names both flags, so each one is set or cleared to match DoubleBuffered and
        // FadePlusMinus.
        ControlUtils.CommCtrl.TreeView_SetExtendedStyle(Handle, styles,
          ControlUtils.TVS_EX.DOUBLEBUFFER | ControlUtils.TVS_EX.FADEINOUTEXPANDOS);
      }
    }

    protected override void OnHandleCreated(EventArgs e)
    {
      base.OnHandleCreated(e);
      UpdateExtendedStyles();

      if (!OS.IsWinXP)
      {
        // Sends BackColor to the native control as a Win32 color, and only when OS.IsWinXP is
        // false.
        Windows.SendMessage(Handle, (int)ControlUtils.WM.TVM_SETBKCOLOR, IntPtr.Zero, (IntPtr)ColorTranslator.ToWin32(BackColor));
      }

      if (!DesignMode && ExplorerTheme)
      {
        //Style-Hack
        UxTheme.SetWindowTheme(Handle, "explorer", null);
      }
    }

    [DefaultValue(false)]
    public bool ExplorerTheme
    {
      get
      {
        // Reports true only when the option is set and the control is either in design mode or
        // IsExplorerThemeSupported holds.
        if (!FExplorerTheme)
        {
          return false;
        }

        return DesignMode || IsExplorerThemeSupported;
      }
      set
      {
        if (FExplorerTheme != value)
        {
          FExplorerTheme = value;

          // A change made after the handle exists re-themes the live window at once; otherwise
          // OnHandleCreated applies it.
          if (IsHandleCreated && OS.IsWinVista)
          {
            UxTheme.SetWindowTheme(Handle, FExplorerTheme && VisualStyleRenderer.IsSupported ? "explorer" : null, null);
          }
        }
      }
    }

    public static bool IsExplorerThemeSupported
    {
      get
      {
        return OS.IsWinVista && VisualStyleRenderer.IsSupported;
      }
    }

    protected override CreateParams CreateParams
    {
      get
      {
        var cpar = base.CreateParams;
        // WS_EX_COMPOSITED makes Windows paint this window and its descendants bottom to top with
        // double buffering.
        cpar.ExStyle |= (int)ControlUtils.WS_EX.COMPOSITED;
        return cpar;
      }
    }
  }
}
