/*
 * Holds a serialized reference to a CLUIComponentView and reports which kind of UI element it is
 * by asking that view, using the UIType enumeration declared here to name the kinds.
 */
using UnityEngine;
using CLUI;
using CLViews;

public class CLUIType : MonoBehaviour
{
	public enum UIType
	{
		CLUIComponent,
		Button,
		Image,
		InputField,
		Slider,
		Toggle,
		Text,

		CLButton,
		CLImage,
		CLInputField,
		CLSlider,
		CLToggle,
		CLToggleGroup,

		CLText,
		CLIconLabel,
		CLKeyValueLabel,
		CLLinkedLabel,
		CLTimeLabel,
		CLNumberLabel,
		CLRawImage,
		CLIconButton,
		CLLabelButton,
		CLSimpleButton,

		CLContainer,

		CLVerticalList,
		CLVerticalPager,
		CLHorizontalList,
		CLHorizontalPager,
		CLGridLayout,
		CLScrollView,

		CLTabMenu,
		CLTabMenuButton,
		CLTabMenuContainer,

		CLSubmit,
		CLIconSubmit,
		CLBadge,
		CLGauge,
		CLToolbar,
		CLHorizontalSlideSelector,
		CLVerticalSlideSelector,
		CLImageToggle,
	}

	[SerializeField]
	private CLUIComponentView uiComponent;
	public CLUIComponentView clUiComponent
	{
		get
		{
			return uiComponent;
		}
		set
		{
			uiComponent = value;
		}
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Reads the kind straight from the assigned view, so uiComponent must be set, in the inspector
	/// or through clUiComponent, before this is called.
	/// </summary>
	public UIType GetUiType()
	{
		return uiComponent.GetUiType();
	}
}
