/*
 * Defines the prompt options used to ask the user on the command line. PromptOptions holds the
 * message, keywords and boxed default and builds the prompt text. PromptEditorOptions adds the
 * initget switches and decides when an empty answer is allowed, and PromptNumericalOptions adds
 * zero and negative limits and the shared real-number read. DoIt picks the read by the options'
 * runtime type, arming initget with flags and GlobalKeywords before most reads and collecting any
 * keyword through gcedGetInput afterwards. PromptResult carries the status and string back.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using NordaRia.DatabaseServices;
using NordaRia.Geometry;

namespace NordaRia.EditorInput
{
  /// <summary>
  /// Base of the prompt options: the message, the keywords and the default value of a prompt on the command line.
  /// </summary>
  public abstract class PromptOptions
  {
    private string mMessage;
    private KeywordCollection mKeywords = new KeywordCollection();
    private bool mbAppendKeywordsToMessage = true;
    /// <summary>
    /// Boxed default shared by every subclass through DefaultValueWorker; null means no default,
    /// and subclasses unbox it to their own type.
    /// </summary>
    private object mDefaultValue;

    protected internal PromptOptions(string messageAndKeywords, string globalKeywords)
    {
      SetMessageAndKeywords(messageAndKeywords, globalKeywords);
    }

    protected internal PromptOptions(string message)
    {
      mMessage = message;
    }

    internal unsafe PromptOptions(char* promptString, char* pKeywords)
    {
      // A null native prompt becomes an empty message.
      mMessage = promptString == null ? "" : new string(promptString);
      if (pKeywords != null)
        mKeywords = PromptParser.ParseGlobal(new string(pKeywords));
    }

    public string Message
    {
      get { return mMessage; }
      set { mMessage = value; }
    }

    public KeywordCollection Keywords
    {
      get { return mKeywords; }
    }

    public bool AppendKeywordsToMessage
    {
      get { return mbAppendKeywordsToMessage; }
      set { mbAppendKeywordsToMessage = value; }
    }

    /// <summary>
    /// Sets the message that already shows its keywords, e.g. "Direction [Up/Down]", and the keywords "Up Down".
    /// </summary>
    private void SetMessageAndKeywords(string messageAndKeywords, string globalKeywords)
    {
      mMessage = messageAndKeywords;
      PromptParser parser = new PromptParser();
      // The same list serves as both local and global names, so "Up Down" gives keywords Up/Up and
      // Down/Down. Appending is turned off because the message already shows them.
      parser.Parse(globalKeywords, globalKeywords);
      mKeywords = parser.Keywords;
      mbAppendKeywordsToMessage = false;
    }

    internal object DefaultValueWorker
    {
      get { return mDefaultValue; }
      set { mDefaultValue = value; }
    }

    internal virtual bool HasDefault
    {
      // There is no default at this level; PromptEditorOptions overrides this.
      get { return false; }
    }

    protected internal virtual string GetDefaultValueString()
    {
      // Invariant culture keeps the text the same across locales, so 2.5 shows as "2.5".
      return Convert.ToString(mDefaultValue, CultureInfo.InvariantCulture);
    }

    // コマンドラインに出す文字列: メッセージ [キーワード] <既定値>:
    internal string PromptText()
    {
      // Leading and trailing line breaks and a final colon are dropped, so "\nPick point:" becomes
      // "Pick point" before keywords and default are added.
      string text = (mMessage ?? "").Trim('\n').TrimEnd();
      if (text.EndsWith(":"))
        text = text.Substring(0, text.Length - 1).TrimEnd();
      // Disabled keywords are hidden from the message; for keywords added by Add, the shown name
      // is the local name.
      string[] visible = mKeywords.Cast<Keyword>().Where(k => k.Enabled).Select(k => k.DisplayName).ToArray();
      // For message "Direction", keywords Up and Down and keyword default "Up", the text is
      // "Direction [Up/Down] <Up>: "; a value default adds its own " <...>" after that.
      if (mbAppendKeywordsToMessage && visible.Length > 0)
        text += " [" + string.Join("/", visible) + "]" + (mKeywords.Default != null ? " <" + mKeywords.Default + ">" : "");
      if (HasDefault)
        text += " <" + GetDefaultValueString() + ">";
      return text + ": ";
    }

    internal string GlobalKeywords()
    {
      return mKeywords.InitGetKeywords();
    }

    internal static PromptStatus ToStatus(int rc)
    {
      // The code is cast by number, so each PromptStatus value must equal the command-line code it
      // stands for.
      return (PromptStatus)rc;
    }

    /// <summary>
    /// Asks on the command line and returns the result of the kind of prompt this is.
    /// </summary>
    internal virtual unsafe PromptResult DoIt()
    {
      PromptEditorOptions editorOptions = this as PromptEditorOptions;
      // Editor options that allow no empty answer, either directly or through a default, pass
      // RSG_NONULL to initget; other options pass no flags.
      int flags = editorOptions != null && !editorOptions.AllowNoneWorker ? Module1.RSG_NONULL : 0;
      string keyword;
      switch (this)
      {
        case PromptCornerOptions pointOptions:
        {
          Module1.gcedInitGet(flags, GlobalKeywords());
          Point3d point;
          // Point options read with their own base-point switch; other corner options read a
          // corner from their base point.
          int rc = pointOptions is PromptPointOptions ppo ? Module1.gcedGetPoint(ppo.UseBasePoint, ppo.BasePoint, PromptText(), out point)
            : Module1.gcedGetCorner(pointOptions.BasePoint, PromptText(), out point);
          // The typed keyword is collected after the read and kept only when the code says a
          // keyword was chosen.
          Module1.gcedGetInput(out keyword);
          return new PromptPointResult(ToStatus(rc), rc == Module1.RTKWORD ? keyword : null, point);
        }
        case PromptStringOptions stringOptions:
        {
          // Strings arm no initget, so no keywords are offered for them.
          int rc = Module1.gcedGetString(stringOptions.AllowSpaces, PromptText(), out string text);
          // An empty typed string takes the default only when HasDefault is true, and the status
          // stays OK either way.
          if (rc == Module1.RTNORM && text == "" && stringOptions.HasDefault)
            text = stringOptions.DefaultValue;
          return new PromptResult(ToStatus(rc), text);
        }
        case PromptKeywordOptions keywordOptions:
        {
          // A default keyword lifts the no-empty flag, and an empty answer then returns that
          // keyword as an OK result.
          Module1.gcedInitGet(mKeywords.Default != null ? 0 : flags, GlobalKeywords());
          int rc = Module1.gcedGetKword(PromptText(), out string text);
          if (rc == Module1.RTNONE && mKeywords.Default != null)
            return new PromptResult(PromptStatus.OK, mKeywords.Default);
          return new PromptResult(ToStatus(rc), text);
        }
        case PromptIntegerOptions integerOptions:
        {
          while (true)
          {
            Module1.gcedInitGet(flags | integerOptions.NumericalFlags(), GlobalKeywords());
            int rc = Module1.gcedGetInt(PromptText(), out int value);
            Module1.gcedGetInput(out keyword);
            // An empty answer with a default returns before the range check, so the default is
            // never checked against the limits.
            if (rc == Module1.RTNONE && integerOptions.HasDefault)
              return new PromptIntegerResult(PromptStatus.OK, null, integerOptions.DefaultValue);
            // With LowerLimit 1 and UpperLimit 10, typing 12 prints the range message and asks
            // again.
            if (rc == Module1.RTNORM && (value < integerOptions.LowerLimit || value > integerOptions.UpperLimit))
            {
              Module1.gcutPrintf(string.Format("{0} から {1} までの整数を入力してください。", integerOptions.LowerLimit, integerOptions.UpperLimit) + Environment.NewLine);
              continue;
            }
            return new PromptIntegerResult(ToStatus(rc), rc == Module1.RTKWORD ? keyword : null, value);
          }
        }
        case PromptDoubleOptions doubleOptions:
          // Double options share GetReal with distance options.
          return doubleOptions.GetReal();
        case PromptNestedEntityOptions nestedOptions:
        {
          Point3d at = nestedOptions.NonInteractivePickPoint;
          // With a fixed pick point the user is not asked, so initget is skipped.
          if (!nestedOptions.UseNonInteractivePickPoint)
            Module1.gcedInitGet(flags, GlobalKeywords());
          // at is passed by ref, and the result reports its value after the call.
          int rc = Module1.gcedNEntSelP(PromptText(), nestedOptions.UseNonInteractivePickPoint, ref at, out ObjectId id, out Matrix3d transform, out ObjectId[] containers);
          Module1.gcedGetInput(out keyword);
          return new PromptNestedEntityResult(ToStatus(rc), rc == Module1.RTKWORD ? keyword : null, id, at, transform, containers);
        }
        case PromptDragOptions dragOptions:
        {
          // 画面の無いホスト: ドラッグの一続きの中で点を一つ読み、その点で一度だけドラッグの関数を呼ぶ
          Point3d point = Point3d.Origin;
          int rc = Module1.gcedDragSequence(PromptText(), () =>
          {
            Module1.gcedInitGet(flags, GlobalKeywords());
            int read = Module1.gcedGetPoint(false, Point3d.Origin, PromptText(), out point);
            // The callback runs only for a normal point, starting from the identity transform each
            // time.
            if (read == Module1.RTNORM && dragOptions.Callback != null)
            {
              Matrix3d transform = Matrix3d.Identity;
              dragOptions.Callback(point, ref transform);
            }
            return read;
          }, null);
          Module1.gcedGetInput(out keyword);
          // point is captured by the lambda, so the result reports the last point read.
          return new PromptPointResult(ToStatus(rc), rc == Module1.RTKWORD ? keyword : null, point);
        }
      }
      // Option types matched by no case throw NotImplementedYet.
      throw new Runtime.Exception(Runtime.ErrorStatus.NotImplementedYet);
    }
  }

  /// <summary>
  /// Options of the prompts that the editor asks (point, string, keyword, entity, numbers).
  /// </summary>
  public abstract class PromptEditorOptions : PromptOptions
  {
    /// <summary>
    /// False by default, so options made from a message refuse an empty answer unless a default is
    /// in use.
    /// </summary>
    private bool mbAllowNone;
    private bool mbLimitsChecked = true;
    private bool mbUseDashedLine;
    private bool mbAllowArbitraryInput;
    private bool mbUseDefaultValue;

    protected internal PromptEditorOptions(string messageAndKeywords, string globalKeywords)
      : base(messageAndKeywords, globalKeywords)
    {
    }

    protected internal PromptEditorOptions(string message)
      : base(message)
    {
    }

    // initget のフラグ: 1 空応答不可, 8 図面範囲を無視, 0x20 破線, 0x80 任意入力
    internal unsafe PromptEditorOptions(char* promptString, int initGetFlags, char* pKeywords)
      : base(promptString, pKeywords)
    {
      // For example, the no-empty bit together with 8 gives AllowNone false and LimitsChecked
      // false, leaving dashed line and arbitrary input off.
      mbAllowNone = (initGetFlags & Module1.RSG_NONULL) == 0;
      mbLimitsChecked = (initGetFlags & 8) == 0;
      mbUseDashedLine = (initGetFlags & 0x20) != 0;
      mbAllowArbitraryInput = (initGetFlags & 0x80) != 0;
    }

    protected virtual bool AllowNone
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get { return mbAllowNone; }
      [param: MarshalAs(UnmanagedType.U1)]
      set { mbAllowNone = value; }
    }

    protected virtual bool LimitsChecked
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get { return mbLimitsChecked; }
      [param: MarshalAs(UnmanagedType.U1)]
      set { mbLimitsChecked = value; }
    }

    protected virtual bool UseDashedLine
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get { return mbUseDashedLine; }
      [param: MarshalAs(UnmanagedType.U1)]
      set { mbUseDashedLine = value; }
    }

    protected virtual bool AllowArbitraryInput
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get { return mbAllowArbitraryInput; }
      [param: MarshalAs(UnmanagedType.U1)]
      set { mbAllowArbitraryInput = value; }
    }

    protected virtual bool UseDefaultValue
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get { return mbUseDefaultValue; }
      [param: MarshalAs(UnmanagedType.U1)]
      set { mbUseDefaultValue = value; }
    }

    internal bool AllowNoneWorker
    {
      // A usable default makes an empty answer acceptable, so initget does not demand input that
      // Enter could answer with the default.
      get { return AllowNone || HasDefault; }
    }

    internal override bool HasDefault
    {
      // Both are needed: setting a default value alone shows and uses nothing until
      // UseDefaultValue is true.
      get { return UseDefaultValue && DefaultValueWorker != null; }
    }
  }

  /// <summary>
  /// Options of the prompts for a number.
  /// </summary>
  public abstract class PromptNumericalOptions : PromptEditorOptions
  {
    private bool mbAllowZero = true;
    private bool mbAllowNegative = true;

    protected internal PromptNumericalOptions(string messageAndKeywords, string globalKeywords)
      : base(messageAndKeywords, globalKeywords)
    {
    }

    protected internal PromptNumericalOptions(string message)
      : base(message)
    {
    }

    // initget のフラグ: 2 ゼロ不可, 4 負数不可
    internal unsafe PromptNumericalOptions(char* promptString, int initGetFlags, char* pKeywords)
      : base(promptString, initGetFlags, pKeywords)
    {
      // Setting both RSG_NOZERO and RSG_NONEG turns AllowZero and AllowNegative off.
      mbAllowZero = (initGetFlags & Module1.RSG_NOZERO) == 0;
      mbAllowNegative = (initGetFlags & Module1.RSG_NONEG) == 0;
    }

    public bool AllowZero
    {
      get { return mbAllowZero; }
      set { mbAllowZero = value; }
    }

    public bool AllowNegative
    {
      get { return mbAllowNegative; }
      set { mbAllowNegative = value; }
    }

    /// <summary>
    /// These make the protected switches public for numerical options while still going through the
    /// virtual base properties.
    /// </summary>
    public new bool AllowNone
    {
      get { return base.AllowNone; }
      set { base.AllowNone = value; }
    }

    public new bool UseDefaultValue
    {
      get { return base.UseDefaultValue; }
      set { base.UseDefaultValue = value; }
    }

    // 実数を聞く（空応答は既定値）
    internal PromptDoubleResult GetReal()
    {
      // With AllowZero and AllowNegative off and no empty answer allowed, the flags are RSG_NONULL
      // | RSG_NOZERO | RSG_NONEG.
      Module1.gcedInitGet((AllowNoneWorker ? 0 : Module1.RSG_NONULL) | NumericalFlags(), GlobalKeywords());
      double value;
      // Distance options read a distance with their base point; other numerical options read a
      // plain real.
      int rc = this is PromptDistanceOptions distance ? Module1.gcedGetDist(distance.UseBasePoint, distance.BasePoint, PromptText(), out value)
        : Module1.gcedGetReal(PromptText(), out value);
      Module1.gcedGetInput(out string keyword);
      // An empty answer with a usable default returns that default, unboxed as a double.
      if (rc == Module1.RTNONE && HasDefault)
        return new PromptDoubleResult(PromptStatus.OK, null, (double)DefaultValueWorker);
      return new PromptDoubleResult(ToStatus(rc), rc == Module1.RTKWORD ? keyword : null, value);
    }

    internal int NumericalFlags()
    {
      return (mbAllowZero ? 0 : Module1.RSG_NOZERO) | (mbAllowNegative ? 0 : Module1.RSG_NONEG);
    }
  }

  /// <summary>
  /// The result of a prompt: its status and the string the user typed (or the keyword).
  /// </summary>
  public class PromptResult
  {
    private PromptStatus mStatus;
    private string mStringResult;

    internal PromptResult(PromptStatus status, string stringResult)
    {
      mStatus = status;
      mStringResult = stringResult;
    }

    /// <summary>
    /// The return code is cast to PromptStatus by number.
    /// </summary>
    internal PromptResult(int retcode, string stringResult)
      : this((PromptStatus)retcode, stringResult)
    {
    }

    /// <summary>
    /// A null native string gives a null StringResult.
    /// </summary>
    internal unsafe PromptResult(Oda.PromptStatus status, char* stringResult)
      : this((PromptStatus)status, stringResult == null ? null : new string(stringResult))
    {
    }

    // 32 ビットの char* が int で渡される
    internal unsafe PromptResult(Oda.PromptStatus status, int stringResult)
      : this(status, (char*)stringResult)
    {
    }

    public PromptStatus Status
    {
      get { return mStatus; }
      // Settable inside the assembly, so a jig's drag can turn an OK answer into Cancel.
      internal set { mStatus = value; }
    }

    public string StringResult
    {
      get { return mStringResult; }
    }

    internal virtual void SetValue(object value)
    {
      // The value must be a string or null, otherwise the cast throws.
      mStringResult = (string)value;
    }

    public virtual string ToString(IFormatProvider provider)
    {
      // Status OK with "abc" formats as "(OK,abc)".
      return string.Format(provider, "({0},{1})", mStatus, mStringResult);
    }
  }
}
