using System;
using System.Collections;
using System.Linq;

namespace NordaRia.EditorInput
{
  /// <summary>
  /// A keyword of a prompt: the name the program gets, the name the user types and the name shown.
  /// </summary>
  public sealed class Keyword
  {
    private readonly string mGlobalName;
    private readonly string mLocalName;
    private readonly string mDisplayName;
    /// <summary>
    /// New keywords start enabled.
    /// </summary>
    private bool mbEnabled = true;

    internal Keyword(string globalName, string localName, string displayName)
    {
      mGlobalName = globalName;
      mLocalName = localName;
      mDisplayName = displayName;
    }

    public string GlobalName => mGlobalName;

    public string LocalName => mLocalName;

    public string DisplayName => mDisplayName;

    public bool Enabled
    {
      get { return mbEnabled; }
      set { mbEnabled = value; }
    }
  }

  /// <summary>
  /// The keywords of a prompt.
  /// </summary>
  public sealed class KeywordCollection : IEnumerable
  {
    private readonly ArrayList mKeywords = new ArrayList();
    private string mDefault;

    public void Add(string globalName)
    {
      Add(globalName, globalName);
    }

    public void Add(string globalName, string localName)
    {
      // The display name is always the local name. Duplicate names are not checked, and
      // FindKeyword takes the first enabled match.
      mKeywords.Add(new Keyword(globalName, localName, localName));
    }

    public int Count => mKeywords.Count;

    public Keyword this[int index] => (Keyword)mKeywords[index];

    /// <summary>The keyword that an empty answer gives.</summary>
    public string Default
    {
      get { return mDefault; }
      set { mDefault = value; }
    }

    public IEnumerator GetEnumerator()
    {
      return mKeywords.GetEnumerator();
    }

    // initget に渡すキーワード: 入力する名前の後に「_」と全体名
    internal string InitGetKeywords()
    {
      // Disabled keywords are left out. For example, local Ja and Nein with global Yes and No give
      // "Ja Nein _Yes No". No enabled keywords gives "" with no underscore.
      Keyword[] enabled = mKeywords.Cast<Keyword>().Where(k => k.Enabled).ToArray();
      if (enabled.Length == 0)
        return "";
      return string.Join(" ", enabled.Select(k => k.LocalName)) + " _" + string.Join(" ", enabled.Select(k => k.GlobalName));
    }
  }

  /// <summary>
  /// Reads the keywords of a prompt from the local keywords and their global (program) names.
  /// </summary>
  internal sealed class PromptParser
  {
    private KeywordCollection mKeywords = new KeywordCollection();

    internal KeywordCollection Keywords => mKeywords;

    // local と global は空白区切りで、同じ順に対応する
    internal void Parse(string keywords, string globalKeywords)
    {
      string[] local = Split(keywords);
      string[] global = Split(globalKeywords);
      // Global names are paired by position. A missing global name falls back to the local name,
      // so "Ja Nein Ok" with "Yes No" makes Ok its own global name. Extra global names are
      // ignored.
      for (int i = 0; i < local.Length; i++)
        mKeywords.Add(i < global.Length ? global[i] : local[i], local[i]);
    }

    // initget の文字列（入力する名前の後に「_」と全体名、「_」が無ければ同じ名前）から
    internal static KeywordCollection ParseGlobal(string globalKeywords)
    {
      // The string is split at the first '_' only. Without one, the same names serve as both local
      // and global.
      string[] parts = (globalKeywords ?? "").Split(new[] { '_' }, 2);
      PromptParser parser = new PromptParser();
      parser.Parse(parts[0], parts.Length > 1 ? parts[1] : parts[0]);
      return parser.Keywords;
    }

    private static string[] Split(string keywords)
    {
      // Null becomes empty. Spaces and tabs separate names, and runs of them produce no empty
      // names.
      return (keywords ?? "").Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
    }
  }
}
