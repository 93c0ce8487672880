/*
 * A configurable dialog that shows a title, one of several text line layouts, and either a single
 * center button or a left/right pair. Each public Set...Form call first runs SetForm, which resets
 * all labels, button styles and actions and activates only the matching text line set and button
 * group. It then fills in the title, button texts and actions, and writes the description strings
 * into that set's labels by index. Button colors and sprites come from the serialized style table,
 * with default values used when a style has no entry. A click runs the stored action for that
 * button, if any, and then closes the popup.
 */
using UnityEngine;

public class PopupCommonForm : PopupBase<PopupCommonForm>
{
	// ButtonForm 종류
	private enum ButtonFormFlag
	{
		/// <summary>
		/// Private because only SetForm and the two public button setters choose the button group.
		/// </summary>
		CENTER		= 0,
		LEFT_RIGHT	= 1
	}

	// 버튼 Style 종류
	public enum ButtonStyleFlag
	{
		NORMAL		= 0,
		SHADE		= 1,
		EMPHASIS	= 2
	}

	// TextLineForm 종류
	public enum TextLineFormFlag
	{
		/// <summary>
		/// Each value is matched against the textLineStyle of the entries in arrayTextLineSet, so
		/// every value a form uses needs an entry there.
		/// </summary>
		SINGLE			= 0,
		DOUBLE			= 1,
		TRIPLE			= 2,
		TAILS_OVER_SINGLE	= 3,
		TAILS_OVER_DOUBLE	= 4
	}

	#region Text Line Form Value
	[SerializeField]
	private UILabel titleTextLabel;

	/// <summary>
	/// The forms write to labels by index without checking: SINGLE needs 1 label, DOUBLE and
	/// TAILS_OVER_SINGLE need 2, TRIPLE and TAILS_OVER_DOUBLE need 3. A style with no entry makes
	/// GetTextLineSet return null, and the label assignment then throws NullReferenceException.
	/// </summary>
	[SerializeField]
	private PopupCommonFormTextLineSet[] arrayTextLineSet;
	#endregion

	#region Form Value
	/// <summary>
	/// centerButtonSet and leftRightButtonSet are switched in opposite directions by SetButtonForm,
	/// so only one group is visible at a time.
	/// </summary>
	[SerializeField]
	private GameObject centerButtonSet;

	[SerializeField]
	private UILabel centerButtonTextLabel;

	[SerializeField]
	private UISprite centerButtonFrameSprite;

	[SerializeField]
	private GameObject leftRightButtonSet;
	
	[SerializeField]
	private UILabel leftButtonTextLabel;
	
	[SerializeField]
	private UISprite leftButtonFrameSprite;

	[SerializeField]
	private UILabel rightButtonTextLabel;
	
	[SerializeField]
	private UISprite rightButtonFrameSprite;

	[SerializeField]
	private GameObject frameEffect;
	#endregion
	#region Color Style Value

	/// <summary>
	/// Used by GetButtonFrameSpriteName when buttonStyleSet has no entry for the requested style.
	/// </summary>
	[SerializeField]
	private string defaultButtonSpriteName;

	[SerializeField]
	private Color defaultButtonLabelColor;

	/// <summary>
	/// Searched in order; for a style listed more than once, only the first entry is used.
	/// </summary>
	[SerializeField]
	private PopupCommonFormButtonStyleData[] buttonStyleSet;
	#endregion
	#region Action Value
	/// <summary>
	/// A null action means the button only closes the popup.
	/// </summary>
	private System.Action actionCenterButton;

	private System.Action actionRightButton;

	private System.Action actionLeftButton;
	#endregion

	// 초기 값으로 초기화 한다.
	private void ResetValue()
	{
		//	TextLine - SINGLE, DOUBLE, TRIPLE, TAILS_OVER_SINGLE, TAILS_OVER_DOUBLE
		if (arrayTextLineSet != null)
		{
			// Only clears text; which set is visible is decided afterwards by SetTextLineForm.
			for (int v = 0, vMax = arrayTextLineSet.Length; v < vMax; ++v)
			{
				arrayTextLineSet[v].SetEmpty();
			}
		}

		// Restores the same texts and styles that SetLeftRightButton and SetCenterButton use as
		// defaults: center and right NORMAL, left SHADE.
		centerButtonTextLabel.text			= "확인";
		centerButtonTextLabel.color			= GetButtonLabelColor( ButtonStyleFlag.NORMAL );
		centerButtonFrameSprite.spriteName	= GetButtonFrameSpriteName( ButtonStyleFlag.NORMAL );

		leftButtonTextLabel.text			= "취소";
		leftButtonTextLabel.color			= GetButtonLabelColor( ButtonStyleFlag.SHADE );
		leftButtonFrameSprite.spriteName	= GetButtonFrameSpriteName( ButtonStyleFlag.SHADE );

		rightButtonTextLabel.text			= "확인";
		rightButtonTextLabel.color			= GetButtonLabelColor( ButtonStyleFlag.NORMAL );
		rightButtonFrameSprite.spriteName	= GetButtonFrameSpriteName( ButtonStyleFlag.NORMAL );

		// Cleared so that an action from an earlier form cannot fire when the popup is reused with
		// a new form.
		actionCenterButton					= null;
		actionRightButton					= null;
		actionLeftButton					= null;
	}

	// TextLine Set 검색
	private PopupCommonFormTextLineSet GetTextLineSet( TextLineFormFlag _value )
	{
		// A null or empty array gives null, just like a style with no entry.
		if (arrayTextLineSet == null || 0 >= arrayTextLineSet.Length)
		{
			return null;
		}
		
		// A linear search where the first match wins.
		for( int v = 0, vMax = arrayTextLineSet.Length; v < vMax; ++v )
		{
			if( _value == arrayTextLineSet[v].textLineStyle )
			{
				return arrayTextLineSet[v];
			}
		}
		
		return null;
	}
	
	// TextLine 종류(Single, Double, Triple, TailsOver - Single, Double)
	private void SetTextLineForm( TextLineFormFlag _value )
	{
		if( arrayTextLineSet != null )
		{
			for( int v = 0, vMax = arrayTextLineSet.Length; v < vMax; ++v )
			{
				// Every set is hidden first. Afterwards at most one set is active: the first one
				// whose style matches.
				arrayTextLineSet[v].textLineSet.SetActive(false);
			}
		}
		
		if( GetTextLineSet( _value ) != null )
		{
			GetTextLineSet( _value ).textLineSet.SetActive( true );
		}
	}
	
	// Button 종류(Center, LeftRight(Normal, Single))
	private void SetButtonForm( ButtonFormFlag _value )
	{
		// Only the two ButtonFormFlag values exist, and each one turns on exactly one of the two
		// button groups.
		switch( _value )
		{
		case ButtonFormFlag.CENTER:
			{
				centerButtonSet.SetActive( true );
				leftRightButtonSet.SetActive( false );			
			}
			break;
		case ButtonFormFlag.LEFT_RIGHT:
			{
				centerButtonSet.SetActive( false );
				leftRightButtonSet.SetActive( true );
			}
			break;
		}
	}
	
	// 버튼 스타일 Data 검색
	private PopupCommonFormButtonStyleData GetButtonStyleData( ButtonStyleFlag _value )
	{
		// Works the same way as GetTextLineSet: null for a missing or empty table or an unknown
		// style, otherwise the first match.
		if (buttonStyleSet == null || 0 >= buttonStyleSet.Length)
		{
			return null;
		}
		
		for( int v = 0, vMax = buttonStyleSet.Length; v < vMax; ++v )
		{
			if( _value == buttonStyleSet[v].buttonStyle )
			{
				return buttonStyleSet[v];
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Example: if buttonStyleSet has no SHADE entry, SHADE gets defaultButtonSpriteName; otherwise
	/// it gets that entry's buttonSpriteName.
	/// </summary>
	private string GetButtonFrameSpriteName( ButtonStyleFlag _value )
	{
		if( GetButtonStyleData( _value ) == null )
		{
			return defaultButtonSpriteName;
		}
		return GetButtonStyleData( _value ).buttonSpriteName;
	}
	
	private Color GetButtonLabelColor( ButtonStyleFlag _value )
	{
		if( GetButtonStyleData( _value ) == null )
		{
			return defaultButtonLabelColor;
		}
		return GetButtonStyleData( _value ).buttonLabelColor;
	}

	// FrameEffect 활성화 여부
	public void SetActivationFrameEffect( bool _value )
	{
		// ResetValue does not touch frameEffect, so this setting stays in place across later
		// Set...Form calls.
		frameEffect.SetActive( _value );
	}

	// 자동 팝업 닫기 Time
	public void SetValueTimeOut( float _timeOutValue )
	{
		// A value of 0 schedules nothing; any other value is passed to Invoke, which calls OnClose
		// by name after that many seconds.
		if( _timeOutValue != 0 )
		{
			Invoke( "OnClose", _timeOutValue );
		}
	}
	
	// LeftNRight 버튼 Set
	public void SetLeftRightButton( string _leftText = "취소", string _rightText = "확인", System.Action _leftAction = null, System.Action _rightAction = null, ButtonStyleFlag _leftStyle = ButtonStyleFlag.SHADE, ButtonStyleFlag _rightStyle = ButtonStyleFlag.NORMAL )
	{
		// Every Set...Form call runs ResetValue, which restores the default styles, so this must
		// be called after the form call for its texts, styles and actions to stay in effect.
		SetButtonForm( ButtonFormFlag.LEFT_RIGHT );

		leftButtonTextLabel.text	= _leftText;
		leftButtonTextLabel.color	= GetButtonLabelColor( _leftStyle );
		leftButtonFrameSprite.spriteName = GetButtonFrameSpriteName( _leftStyle );
		actionLeftButton			= _leftAction;

		rightButtonTextLabel.text	= _rightText;
		rightButtonTextLabel.color	= GetButtonLabelColor( _rightStyle );
		rightButtonFrameSprite.spriteName = GetButtonFrameSpriteName( _rightStyle );
		actionRightButton			= _rightAction;
	}
	
	// Center 버튼 Set
	public void SetCenterButton( string _text = "확인", System.Action _action = null, ButtonStyleFlag _buttonStyle = ButtonStyleFlag.NORMAL )
	{
		// Like SetLeftRightButton, this has to follow a Set...Form call, or ResetValue will
		// overwrite it.
		SetButtonForm( ButtonFormFlag.CENTER );

		centerButtonTextLabel.text	= _text;
		centerButtonTextLabel.color	= GetButtonLabelColor( _buttonStyle );
		centerButtonFrameSprite.spriteName = GetButtonFrameSpriteName( _buttonStyle );
		actionCenterButton			= _action;
	}

	// Form Set - TextForm, ButtonForm
	private void SetForm( TextLineFormFlag _textFormValue, ButtonFormFlag _buttonFormValue )
	{
		// The reset comes first, so that the Base methods and label writes that follow are not
		// wiped out by it.
		ResetValue();
		SetTextLineForm( _textFormValue );
		SetButtonForm( _buttonFormValue );
	}

	// 팝업 자동 닫힘 설정
	private void SetAllFormBase( string _title, float _timeOutValue = 0 )
	{
		// The title is the only text the forms share; the timeout uses the same rule as
		// SetValueTimeOut.
		titleTextLabel.text = _title;

		if( _timeOutValue != 0 )
		{
			Invoke( "OnClose", _timeOutValue );
		}
	}

	// Confirm 종류 Form Base
	private void SetConfirmFormBase( string _title, System.Action _action, string _confirmBtnName = "확인", float _timeOutValue = 0 )
	{
		// Only the text and the action are set here; the button color and sprite keep the NORMAL
		// style that ResetValue applied.
		SetAllFormBase( _title, _timeOutValue );

		actionCenterButton				= _action;
		centerButtonTextLabel.text		= _confirmBtnName;
	}

	// YesNo 종류 Form Base
	private void SetYesNoFormBase( string _title, System.Action _actionYes, System.Action _actionNo, string _yesBtnName = "확인", string _noBtnName = "취소", float _timeOutValue = 0 )
	{
		SetAllFormBase( _title, _timeOutValue );

		// The "no" action goes to the left button and the "yes" action to the right one, matching
		// the SHADE and NORMAL defaults from ResetValue.
		actionLeftButton				= _actionNo;
		actionRightButton				= _actionYes;
		leftButtonTextLabel.text		= _noBtnName;
		rightButtonTextLabel.text		= _yesBtnName;
	}

	// 1줄 & Center 버튼셋 - 확인

	// 내용 한줄 폼
	public void SetConfirmForm( string _title = "제목", string _description = "내용"	, System.Action _action = null, string _confirmBtnName = "확인", float _timeOutValue = 0 )
	{
		// Example: SetConfirmForm("T", "D") shows "T", puts "D" in label 0 of the SINGLE set, and
		// shows a center button that just closes.
		SetForm( TextLineFormFlag.SINGLE, ButtonFormFlag.CENTER );
		SetConfirmFormBase( _title, _action, _confirmBtnName, _timeOutValue );

		PopupCommonFormTextLineSet textLineSet = GetTextLineSet( TextLineFormFlag.SINGLE );
		
		textLineSet.textLabelArray[ 0 ].text		= _description;
	}
	
	// 내용 두줄 폼
	public void SetConfirmForm( string _title, string _descriptionOne, string _descriptionTwo, System.Action _action = null, string _confirmBtnName = "확인", float _timeOutValue = 0 )
	{
		// Needs a DOUBLE entry with at least two labels.
		SetForm( TextLineFormFlag.DOUBLE, ButtonFormFlag.CENTER );
		SetConfirmFormBase( _title, _action, _confirmBtnName, _timeOutValue );

		PopupCommonFormTextLineSet textLineSet = GetTextLineSet( TextLineFormFlag.DOUBLE );

		textLineSet.textLabelArray[ 0 ].text		= _descriptionOne;
		textLineSet.textLabelArray[ 1 ].text		= _descriptionTwo;
	}
	
	// 내용 세줄 폼
	public void SetConfirmForm( string _title, string _descriptionOne, string _descriptionTwo, string _descriptionThree, System.Action _action = null, string _confirmBtnName = "확인", float _timeOutValue = 0 )
	{
		// Needs a TRIPLE entry with at least three labels.
		SetForm( TextLineFormFlag.TRIPLE, ButtonFormFlag.CENTER );
		SetConfirmFormBase( _title, _action, _confirmBtnName, _timeOutValue );

		PopupCommonFormTextLineSet textLineSet = GetTextLineSet( TextLineFormFlag.TRIPLE );
		
		textLineSet.textLabelArray[ 0 ].text		= _descriptionOne;
		textLineSet.textLabelArray[ 1 ].text		= _descriptionTwo;
		textLineSet.textLabelArray[ 2 ].text		= _descriptionThree;
	}
	
	// 내용 TailsOver 한줄 폼
	public void SetConfirmTailsOverForm( string _title, string _descriptionHead, string _descriptionTail, System.Action _action = null, string _confirmBtnName = "확인", float _timeOutValue = 0 )
	{
		// The head goes to label 0 and the tail to label 1 of the TAILS_OVER_SINGLE set.
		SetForm( TextLineFormFlag.TAILS_OVER_SINGLE, ButtonFormFlag.CENTER );
		SetConfirmFormBase( _title, _action, _confirmBtnName, _timeOutValue );

		PopupCommonFormTextLineSet textLineSet = GetTextLineSet( TextLineFormFlag.TAILS_OVER_SINGLE );
		
		textLineSet.textLabelArray[ 0 ].text		= _descriptionHead;
		textLineSet.textLabelArray[ 1 ].text		= _descriptionTail;
	}
	
	// 내용 TailsOver 두줄 폼
	public void SetConfirmTailsOverForm( string _title, string _descriptionOne, string _descriptionTwo, string _descriptionTail, System.Action _action = null, string _confirmBtnName = "확인", float _timeOutValue = 0 )
	{
		// The two lines go to labels 0 and 1, and the tail goes to label 2.
		SetForm( TextLineFormFlag.TAILS_OVER_DOUBLE, ButtonFormFlag.CENTER );
		SetConfirmFormBase( _title, _action, _confirmBtnName, _timeOutValue );

		PopupCommonFormTextLineSet textLineSet = GetTextLineSet( TextLineFormFlag.TAILS_OVER_DOUBLE );

		textLineSet.textLabelArray[ 0 ].text		= _descriptionOne;
		textLineSet.textLabelArray[ 1 ].text		= _descriptionTwo;
		textLineSet.textLabelArray[ 2 ].text		= _descriptionTail;
	}
	
	// 1줄 & LeftNRight - YesNo
	
	// 내용 한줄 폼
	public void SetYesNoForm( string _title = "제목", string _description = "내용", System.Action _actionYes = null, System.Action _actionNo = null, string _yesBtnName = "확인", string _noBtnName = "취소", float _timeOutValue = 0 )
	{
		// Yes/no variant of the single-line form; the left and right buttons keep the SHADE and
		// NORMAL styles from ResetValue.
		SetForm( TextLineFormFlag.SINGLE, ButtonFormFlag.LEFT_RIGHT );
		SetYesNoFormBase( _title, _actionYes, _actionNo, _yesBtnName, _noBtnName, _timeOutValue );

		PopupCommonFormTextLineSet textLineSet = GetTextLineSet( TextLineFormFlag.SINGLE );
		
		textLineSet.textLabelArray[ 0 ].text		= _description;
	}
	
	// 내용 두줄 폼
	public void SetYesNoForm( string _title, string _descriptionOne, string _descriptionTwo, System.Action _actionYes = null, System.Action _actionNo = null, string _yesBtnName = "확인", string _noBtnName = "취소", float _timeOutValue = 0 )
	{
		SetForm( TextLineFormFlag.DOUBLE, ButtonFormFlag.LEFT_RIGHT );
		SetYesNoFormBase( _title, _actionYes, _actionNo, _yesBtnName, _noBtnName, _timeOutValue );

		PopupCommonFormTextLineSet textLineSet = GetTextLineSet( TextLineFormFlag.DOUBLE );
		
		textLineSet.textLabelArray[ 0 ].text		= _descriptionOne;
		textLineSet.textLabelArray[ 1 ].text		= _descriptionTwo;
	}
	
	// 내용 세줄 폼
	public void SetYesNoForm( string _title, string _descriptionOne, string _descriptionTwo, string _descriptionThree, System.Action _actionYes = null, System.Action _actionNo = null, string _yesBtnName = "확인", string _noBtnName = "취소", float _timeOutValue = 0 )
	{
		SetForm( TextLineFormFlag.TRIPLE, ButtonFormFlag.LEFT_RIGHT );
		SetYesNoFormBase( _title, _actionYes, _actionNo, _yesBtnName, _noBtnName, _timeOutValue );

		PopupCommonFormTextLineSet textLineSet = GetTextLineSet( TextLineFormFlag.TRIPLE );
		
		textLineSet.textLabelArray[ 0 ].text		= _descriptionOne;
		textLineSet.textLabelArray[ 1 ].text		= _descriptionTwo;
		textLineSet.textLabelArray[ 2 ].text		= _descriptionThree;
	}
	
	// 내용 TailsOver 한줄 폼
	public void SetYesNoTailsOverForm( string _title, string _descriptionHead, string _descriptionTail, System.Action _actionYes = null, System.Action _actionNo = null, string _yesBtnName = "확인", string _noBtnName = "취소", float _timeOutValue = 0 )
	{
		// Same label layout as SetConfirmTailsOverForm, but with the left/right button pair.
		SetForm( TextLineFormFlag.TAILS_OVER_SINGLE, ButtonFormFlag.LEFT_RIGHT );
		SetYesNoFormBase( _title, _actionYes, _actionNo, _yesBtnName, _noBtnName, _timeOutValue );

		PopupCommonFormTextLineSet textLineSet = GetTextLineSet( TextLineFormFlag.TAILS_OVER_SINGLE );
		
		textLineSet.textLabelArray[ 0 ].text		= _descriptionHead;
		textLineSet.textLabelArray[ 1 ].text		= _descriptionTail;
	}
	
	// 내용 TailsOver 두줄 폼
	public void SetYesNoTailsOverForm( string _title, string _descriptionOne, string _descriptionTwo, string _descriptionTail, System.Action _actionYes = null, System.Action _actionNo = null, string _yesBtnName = "확인", string _noBtnName = "취소", float _timeOutValue = 0 )
	{
		// Same label layout as the two-line SetConfirmTailsOverForm, but with the left/right
		// button pair.
		SetForm( TextLineFormFlag.TAILS_OVER_DOUBLE, ButtonFormFlag.LEFT_RIGHT );
		SetYesNoFormBase( _title, _actionYes, _actionNo, _yesBtnName, _noBtnName, _timeOutValue );

		PopupCommonFormTextLineSet textLineSet = GetTextLineSet( TextLineFormFlag.TAILS_OVER_DOUBLE );
		
		textLineSet.textLabelArray[ 0 ].text		= _descriptionOne;
		textLineSet.textLabelArray[ 1 ].text		= _descriptionTwo;
		textLineSet.textLabelArray[ 2 ].text		= _descriptionTail;
	}
	
	//-- 실험 모음
	
	// 내용 TailsOver 두줄 폼
	public void SetYesNoTailsOverForm2( string _title, string _descriptionOne, string _descriptionTwo, string _descriptionTail, System.Action _actionYes = null, System.Action _actionNo = null, string _yesBtnName = "확인", string _noBtnName = "취소", float _timeOutValue = 0 )
	{
		// This shows the center button group while SetYesNoFormBase stores the yes/no actions and
		// texts on the left/right buttons. The visible center button therefore keeps ResetValue's
		// text and null action, and a click on it only closes the popup.
		SetForm( TextLineFormFlag.TAILS_OVER_DOUBLE, ButtonFormFlag.CENTER );
		SetYesNoFormBase( _title, _actionYes, _actionNo, _yesBtnName, _noBtnName, _timeOutValue );
		
		PopupCommonFormTextLineSet textLineSet = GetTextLineSet( TextLineFormFlag.TAILS_OVER_DOUBLE );
		
		textLineSet.textLabelArray[ 0 ].text		= _descriptionOne;
		textLineSet.textLabelArray[ 1 ].text		= _descriptionTwo;
		textLineSet.textLabelArray[ 2 ].text		= _descriptionTail;
	}

	// Control - CenterButton 
	private void OnClickCenterButton()
	{
		// The action runs before OnClose, so it still sees the popup open.
		if( actionCenterButton != null )
		{
			actionCenterButton();
		}
		
		OnClose();
	}

	// Control - LeftButton 
	private void OnClickLeftButton()
	{
		// Runs the "no" action stored by SetYesNoFormBase or SetLeftRightButton, then closes.
		if( actionLeftButton != null )
		{
			actionLeftButton();
		}
		
		OnClose();
	}

	// Control - RightButton 
	private void OnClickRightButton()
	{
		// Runs the "yes" action, then closes.
		if( actionRightButton != null )
		{
			actionRightButton();
		}
		
		OnClose();
	}
}
