using System;
using System.Linq;

namespace NordaRia.EditorInput
{
    public sealed partial class PromptSelectionOptions
	{
		/// <summary>
		/// mbKwdsAdded and mbKwdsRemoved record which keyword mode was chosen. Each setter throws
		/// if the other is already set, so at most one is ever true.
		/// </summary>
		bool mbKwdsAdded;
		bool mbKwdsRemoved;
		bool mbSinglePickInSpace;
		bool mbAllowDuplicates;
		bool mbEverythingInAperture;
		bool mbPrepareOptionalDetails;
		/// <summary>
		/// Select turns mbSingleOnly into ":S" and mbAllowDuplicates into ":D". With both set it
		/// passes ":S:D", and with neither it passes an empty mode string.
		/// </summary>
		bool mbSingleOnly;
		bool mbAllowSubSelections;
		bool mbForceSubSelections;
		bool mbRejectObjectsOnLockedLayers;
		bool mbRejectObjectInNonCurrentSpace;
		bool mbRejectPaperspaceViewport;
		KeywordCollection mKeywords;
		/// <summary>
		/// mMsgAdding is also the prompt text for Select; null or empty there means the default
		/// prompt.
		/// </summary>
		string mMsgAdding;
		string mMsgRemoval;
		SelectionTextInputEventHandler mUnknownInputEvent;
		SelectionTextInputEventHandler mKeywordInputEvent;
		AddedKeywords mAddedKwds;
		SubtractedKeywords mRemovedKwds;

		/// <summary>
		/// Starts with an empty keyword collection and with neither keyword mode chosen. All flags
		/// start false.
		/// </summary>
		public PromptSelectionOptions()
		{
			this.mKeywords = new KeywordCollection();
			this.mbKwdsAdded = false;
			this.mbKwdsRemoved = false;
		}

		/// <summary>
		/// Set the input keywords for a selection prompt. This includes the all-global
		/// keywords used for the minimal prompt and the full prompt.
		/// </summary>
		/// <param name="keywords">Local keywords (fully specified).
		/// The string has to follow these rules:
		/// A keyword may not contain white space and may not contain the following:
		/// forward slash '/', open bracket '[', close bracket ']',
		/// opening parenthesis '(', closing parenthesis ')', less than '&lt;'
		/// greater than '&gt;', colon ':' and double quote '"'</param>
		/// <param name="globalKeywords">The minimal (i.e. shortened) keywords to
		/// display when this input point is requested. The string has to follow these rules:
		/// The minimal keywords can contain minimal characters, such as "hot [h]", and
		/// you must enclose these in square brackets, as shown, or the first capital letter
		/// or digit encoutered is used as the shortcut (h).
		/// Keywords can be enclosed in square []. parentheses () and curly brackets {} for UI reasons.
		/// They can be separated by any chars, but there must be at least one separator.
		/// A keyword may not contain white space and may not contain the following:
		/// forward slash '/', open bracket '[', close bracket ']',
		/// opening parenthesis '(', closing parenthesis ')', less than '&lt;'
		/// greater than '&gt;', colon ':' and double quote '"'</param>
		public void SetKeywords(string keywords, string globalKeywords)
		{
			// Replaces any earlier keywords entirely. If Parse throws, mKeywords keeps its old
			// value, because it is assigned only after parsing.
			PromptParser lParser = new PromptParser();
			lParser.Parse(keywords, globalKeywords);
			mKeywords = lParser.Keywords;
		}
		
		/// <summary>
		/// Flag that opts out of images from paperspace viewports.
		/// </summary>
		public bool RejectPaperspaceViewport
		{
			get { return mbRejectPaperspaceViewport; }
			set { mbRejectPaperspaceViewport = value; }
		}

		/// <summary>
		/// Flag that opts out of objects from non current space.
		/// </summary>
		public bool RejectObjectsFromNonCurrentSpace
		{
			get { return mbRejectObjectInNonCurrentSpace; }
			set { mbRejectObjectInNonCurrentSpace = value; }
		}
		
		/// <summary>
		/// Flag that opts out of objects on locked layers.
		/// </summary>
		public bool RejectObjectsOnLockedLayers
		{
			get { return mbRejectObjectsOnLockedLayers; }
			set { mbRejectObjectsOnLockedLayers = value; }
		}

		/// <summary>
		/// Flag that forces the choice of subentities.
		/// </summary>
		public bool ForceSubSelections
		{
			get { return mbForceSubSelections; }
			set { mbForceSubSelections = value; }
		}

		/// <summary>
		/// Flag that allows the user to select subentities upon request.
		/// </summary>
		public bool AllowSubSelections
		{
			get { return mbAllowSubSelections; }
			set { mbAllowSubSelections = value; }
		}

		/// <summary>
		/// Flag that restricts the collection to a single entity.
		/// </summary>
		public bool SingleOnly
		{
			get { return mbSingleOnly; }
			set { mbSingleOnly = value; }
		}

		/// <summary>
		/// Flag that indicates that the full information about entity must be collected.
		/// </summary>
		public bool PrepareOptionalDetails
		{
			get { return mbPrepareOptionalDetails; }
			set { mbPrepareOptionalDetails = value; }
		}

		/// <summary>
		/// Flag that indicates that the selection must include all objects, even if they
		/// do not describe clear shape inside aperture.
		/// </summary>
		public bool SelectEverythingInAperture
		{
			get { return mbEverythingInAperture; }
			set { mbEverythingInAperture = value; }
		}

		/// <summary>
		/// Flag than indicates the selection must allow duplicates.
		/// </summary>
		public bool AllowDuplicates
		{
			get { return mbAllowDuplicates; }
			set { mbAllowDuplicates = value; }
		}

		/// <summary>
		/// Flag that indicates that on single pick the selection processing starts in the current space
		/// and is concluded there even if the objects picked are from another space.
		/// </summary>
		public bool SinglePickInSpace
		{
			get { return mbSinglePickInSpace; }
			set { mbSinglePickInSpace = value; }
		}

		/// <summary>
		/// Gets or sets the keywords defined for this selection.
		/// </summary>
		public KeywordCollection Keywords
		{
			// Must not be null when Select runs, because Select calls InitGetKeywords on it.
			get { return mKeywords; }
			set { mKeywords = value; }
		}

		/// <summary>
		/// Gets or sets the message that accompanies the keywords added to the
		/// minimal prompt when the user presses a modifier key.
		/// </summary>
		public string MessageForAdding
		{
			get { return mMsgAdding; }
			set { mMsgAdding = value; }
		}

		/// <summary>
		/// Gets or sets the message that accompanies the keywords removed from the
		/// full prompt when the user presses a modifier key.
		/// </summary>
		public string MessageForRemoval
		{
			get { return mMsgRemoval; }
			set { mMsgRemoval = value; }
		}

		/// <summary>
		/// Adds keywords to the initial (minimal) prompt. Cannot be combined with
		/// RemoveKeywordsFromFullList on the same object.
		/// </summary>
		public void AddKeywordsToMinimalList(AddedKeywords kwds)
		{
			// Repeat calls in the same mode are allowed and replace the earlier set. Only
			// switching to the other mode throws.
			if (mbKwdsRemoved)
				throw new InvalidOperationException();
			mbKwdsAdded = true;
			mAddedKwds = kwds;
		}

		/// <summary>
		/// Removes keywords from the full prompt. Cannot be combined with
		/// AddKeywordsToMinimalList on the same object.
		/// </summary>
		public void RemoveKeywordsFromFullList(SubtractedKeywords kwds)
		{
			// Repeat calls in the same mode replace mRemovedKwds. It throws only when adding was
			// chosen first.
			if (mbKwdsAdded)
				throw new InvalidOperationException();
			mbKwdsRemoved = true;
			mRemovedKwds = kwds;
		}

		/// <summary>
		/// The KeywordInput event handler.
		/// </summary>
		public event SelectionTextInputEventHandler KeywordInput
		{
			// Handlers are combined into one multicast delegate. Select checks it for null to
			// decide whether to install keywordCallback.
			add { mKeywordInputEvent += value; }
			remove { mKeywordInputEvent -= value; }
		}

		/// <summary>
		/// The UnknownInput event handler.
		/// </summary>
		public event SelectionTextInputEventHandler UnknownInput
		{
			// Select installs unknownCallback only while this delegate is non-null.
			add { mUnknownInputEvent += value; }
			remove { mUnknownInputEvent -= value; }
		}

		// INTERNAL EVENT HOOKS

		unsafe resbuf* keywordCallback(char* pszInput)
		{
			// Every handler receives the same args object. A later handler's SetErrorMessage or
			// AddObjects therefore overwrites what an earlier one set.
			SelectionTextInputEventArgs lInputEvent = new SelectionTextInputEventArgs(pszInput);
			mKeywordInputEvent(this, lInputEvent);
			// Returns null when no handler set a message or objects.
			return lInputEvent.GetResbuf();
		}

		unsafe resbuf* unknownCallback(char* pszInput)
		{
			SelectionTextInputEventArgs lInputEvent = new SelectionTextInputEventArgs(pszInput);
			// Select installs this only while mUnknownInputEvent is non-null, so the call needs no
			// null check here.
			mUnknownInputEvent(this, lInputEvent);
			return lInputEvent.GetResbuf();
		}
	}
}
