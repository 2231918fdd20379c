// Stand-in for Xamarin.Android namespaces that the app names only in using directives. A referenced
// assembly shows a namespace only when it holds a type (an empty `namespace X { }` leaves nothing in
// the compiled DLL), so each gets one internal, unused marker type.

namespace Android.Media
{
  /// <summary>Keeps the namespace present in the compiled assembly.</summary>
  static class NamespaceMarker { }
}

namespace Android.Runtime
{
  /// <summary>Keeps the namespace present in the compiled assembly.</summary>
  static class NamespaceMarker { }
}

namespace Android.Views.Animations
{
  /// <summary>Keeps the namespace present in the compiled assembly.</summary>
  static class NamespaceMarker { }
}

namespace Android.Webkit
{
  /// <summary>Keeps the namespace present in the compiled assembly.</summary>
  static class NamespaceMarker { }
}

namespace Java.Interop
{
  /// <summary>Keeps the namespace present in the compiled assembly.</summary>
  static class NamespaceMarker { }
}

namespace Java.Security
{
  /// <summary>Keeps the namespace present in the compiled assembly.</summary>
  static class NamespaceMarker { }
}
