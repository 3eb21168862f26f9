/*
 * Clips a hosted Windows Forms control's native window to the part that lies inside a registered
 * ScrollViewer's viewport. After RegisterScrollViewer, each ScrollChanged event puts the viewport
 * and the host into root coordinates and intersects them. It turns the overlap into a window
 * region relative to the host and applies it only when the corners change, cached in the corner
 * fields. Focusing the host scrolls the viewer until its bottom edge is visible.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

public class ScrollableWindowsFormsHost :
  System.Windows.Forms.Integration.WindowsFormsHost
{
  [DllImport("GDI32.DLL", EntryPoint = "CreateRectRgn")]
  private static extern System.IntPtr CreateRectRgn(
    int x1, int y1, int x2, int y2);

  [DllImport("User32.dll", EntryPoint = "SetWindowRgn", SetLastError = true)]
  private static extern int SetWindowRgn(
    System.IntPtr hWnd, System.IntPtr hRgn, 
    bool bRedraw);

  /// <summary>
  /// Corners of the last applied region, relative to the host. Computed corners are never negative,
  /// so the -1 start values force the first region to be applied.
  /// </summary>
  int _topLeftX = -1, _topLeftY = -1, _bottomRightX = -1, _bottomRightY = -1;
  private ScrollViewer _scrollViewer = null;
  private bool _disposed = false;

  public ScrollableWindowsFormsHost()
  {
  }

  protected override void Dispose(bool bDisposing)
  {
    if (bDisposing == true)
    {
      try
      {
        // _disposed stops a repeated Dispose from unsubscribing again. The finally block runs
        // base.Dispose even if unsubscribing throws.
        if ( (!_disposed) && (_scrollViewer != null) )
          _scrollViewer.ScrollChanged -= ScrollHandler;
        _disposed = true;
      }
      finally
      {
        base.Dispose(bDisposing);
      }
    }
  }

  public void RegisterScrollViewer(ScrollViewer scrollViewer)
  {
    if (scrollViewer == null)
      throw new System.ArgumentNullException("scollViewer");

    // Only one viewer is tracked, so the previous one is detached first and its scroll events stop
    // reaching this host.
    if (_scrollViewer != null)
      UnregisterScrollViewer(_scrollViewer);

    scrollViewer.ScrollChanged += ScrollHandler;
    _scrollViewer = scrollViewer;

    // The focus handler reads _scrollViewer, which is set just above.
    this.GotFocus += ScrollableWindowsFormsHost_GotFocus;
  }

  public void UnregisterScrollViewer(ScrollViewer scrollViewer)
  {
    if (scrollViewer == null)
      throw new System.ArgumentNullException("scollViewer");

    scrollViewer.ScrollChanged -= ScrollHandler;
    this.GotFocus -= ScrollableWindowsFormsHost_GotFocus;

    _scrollViewer = null;
  }

  private void ScrollHandler(object sender, ScrollChangedEventArgs ea)
  {
    PresentationSource ps = PresentationSource.FromVisual(this);
    // A null source means the host is not in a presented window, so there is nothing to clip
    // against.
    if (ps == null)
      return;

    Visual root = ps.RootVisual;
    if (root == null)
      return;

    ScrollViewer sv = (ScrollViewer)sender;

    // TransformToAncestor throws for a visual outside the root's tree.
    if (!sv.IsDescendantOf(root))
      return;

    GeneralTransform tform = sv.TransformToAncestor(root);
    Rect rect = tform.TransformBounds(new
      Rect(0.0, 0.0, sv.ViewportWidth, sv.ViewportHeight));

    tform = this.TransformToAncestor(root);
    Rect wfhRect = tform.TransformBounds(new
      Rect(this.Padding.Left, this.Padding.Top, 
      this.RenderSize.Width, this.RenderSize.Height));

    // Example: viewport (0,0,300,200) and host (0,150,300,100) overlap in (0,150,300,50), giving
    // region (0,0)-(300,50), so only the host's top 50 pixels show.
    Rect itr = Rect.Intersect(rect, wfhRect);

    int TopLeftX = 0, TopLeftY = 0, BottomRightX = 0, BottomRightY = 0;
    // With no overlap all four corners stay 0, which gives an empty region and hides the window.
    if (itr != Rect.Empty)
    {
      TopLeftX = (int)(itr.TopLeft.X - wfhRect.TopLeft.X);
      TopLeftY = (int)(itr.TopLeft.Y - wfhRect.TopLeft.Y);
      BottomRightX = (int)(itr.BottomRight.X - wfhRect.TopLeft.X);
      BottomRightY = (int)(itr.BottomRight.Y - wfhRect.TopLeft.Y);
    }

    // Skipping unchanged corners avoids creating a region and redrawing on every scroll event.
    if ((_topLeftX != TopLeftX) || (_topLeftY != TopLeftY) ||
        (_bottomRightX != BottomRightX) || (_bottomRightY != BottomRightY))
    {
      _topLeftX = TopLeftX;
      _topLeftY = TopLeftY;
      _bottomRightX = BottomRightX;
      _bottomRightY = BottomRightY;

      System.IntPtr srgn = CreateRectRgn(_topLeftX, _topLeftY, _bottomRightX, _bottomRightY);
      SetWindowRgn(this.Handle, srgn, true);
    }
  }

  void ScrollableWindowsFormsHost_GotFocus(object sender, RoutedEventArgs e)
  {
    GeneralTransform tform = this.TransformToAncestor(_scrollViewer);
    Rect rect = tform.TransformBounds(new
      Rect(this.Padding.Left, this.Padding.Top, 
      this.RenderSize.Width, this.RenderSize.Height));

    // Only scrolls down. Example: bottom 250, viewport 200, offset 40 gives new offset 250-200+40
    // = 90.
    if (rect.Bottom > _scrollViewer.ViewportHeight)
      _scrollViewer.ScrollToVerticalOffset(rect.Bottom -
        _scrollViewer.ViewportHeight + _scrollViewer.VerticalOffset);
  }
}
