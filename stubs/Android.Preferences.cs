// Stand-in for Xamarin.Android's Android.Preferences namespace: one in-memory preference store for
// the whole process.
using System.Collections.Generic;
using Android.Content;

namespace Android.Preferences
{
  /// <summary>Gives the default shared preferences (one in-memory store per process).</summary>
  public static class PreferenceManager
  {
    static readonly MemoryPreferences Store = new MemoryPreferences();

    public static ISharedPreferences GetDefaultSharedPreferences(Context context) => Store;

    /// <summary>In-memory ISharedPreferences guarded by a lock.</summary>
    sealed class MemoryPreferences : ISharedPreferences
    {
      readonly object gate = new object();
      readonly Dictionary<string, object> values = new Dictionary<string, object>();

      public bool GetBoolean(string key, bool defValue)
      {
        lock (gate)
        {
          return values.TryGetValue(key, out var value) && value is bool flag ? flag : defValue;
        }
      }

      public ISharedPreferencesEditor Edit() => new Editor(this);

      /// <summary>Collects puts and a clear; applies them (clear first, as Android does) on Apply.</summary>
      sealed class Editor : ISharedPreferencesEditor
      {
        readonly MemoryPreferences owner;
        readonly Dictionary<string, object> staged = new Dictionary<string, object>();
        bool clear;

        public Editor(MemoryPreferences owner)
        {
          this.owner = owner;
        }

        public ISharedPreferencesEditor PutBoolean(string key, bool value)
        {
          staged[key] = value;
          return this;
        }

        public ISharedPreferencesEditor Clear()
        {
          clear = true;
          return this;
        }

        public void Apply()
        {
          lock (owner.gate)
          {
            if (clear)
            {
              owner.values.Clear();
            }
            foreach (var pair in staged)
            {
              owner.values[pair.Key] = pair.Value;
            }
          }
          clear = false;
          staged.Clear();
        }
      }
    }
  }
}
