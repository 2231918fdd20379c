// Stand-in for Xamarin.Android's Java.Lang.Object: the base of every bound Java type, which is where
// Xamarin declares IDisposable and the overridable Dispose(bool).
using System;

namespace Java.Lang
{
  /// <summary>Base of the bound Java types; disposing it does nothing beyond calling Dispose(bool).</summary>
  public class Object : IDisposable
  {
    public void Dispose()
    {
      Dispose(true);
    }

    protected virtual void Dispose(bool disposing) { }
  }
}
