/*
 * Base WPF dialog control whose template is driven by named visual states. Enum.GetName turns the
 * ButtonBar and DialogIcon values into state names, and a non-null ImageSourcePath loads into the
 * template's PackAsset image and switches to the "Image" state. Property-changed callbacks handle
 * changes made after templating, while OnApplyTemplate replays the current values once the
 * template parts exist, so the two paths must stay in step. The template's two primary buttons are
 * gathered into one shared list that IsPrimaryButtonEnabled reads and writes as a group. The
 * per-button commands, parameters and labels are plain dependency properties with no logic in this
 * class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Rentevia.UI.WPF;

namespace Rentevia.UI.SecToolkit
{
	public class SecDialogBase : ContentControl
	{
		/// <summary>
		/// AffectsRender makes a new title invalidate the control's rendering.
		/// </summary>
		public static readonly DependencyProperty TitleProperty =
			DependencyProperty.Register("Title", typeof(string), typeof(SecDialogBase), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
		/// <summary>
		/// Defaults to None; OnButtonBarChanged moves the control to the visual state named after
		/// the new enum member.
		/// </summary>
		public static readonly DependencyProperty ButtonBarProperty =
			DependencyProperty.Register("ButtonBar", typeof(SecDialogButtonBar), typeof(SecDialogBase), new FrameworkPropertyMetadata(SecDialogButtonBar.None, FrameworkPropertyMetadataOptions.AffectsRender, OnButtonBarChanged));
		/// <summary>
		/// Defaults to Standard; OnDialogIconChanged ignores changes while ImageSourcePath is set,
		/// so an explicit image keeps priority over the icon state.
		/// </summary>
		public static readonly DependencyProperty DialogIconProperty =
			DependencyProperty.Register("DialogIcon", typeof(SecDialogIcon), typeof(SecDialogBase), new PropertyMetadata(SecDialogIcon.Standard, OnDialogIconChanged));
		public static readonly DependencyProperty CancelSpinnerCommandProperty =
			DependencyProperty.Register("CancelSpinnerCommand", typeof(ICommand), typeof(SecDialogBase), new PropertyMetadata(null));
		public static readonly DependencyProperty IsIndeterminateProgressProperty =
			DependencyProperty.Register("IsIndeterminateProgress", typeof(bool), typeof(SecDialogBase), new PropertyMetadata(false));
		public static readonly DependencyProperty OkCommandProperty =
			DependencyProperty.Register("OkCommand", typeof(ICommand), typeof(SecDialogBase), new PropertyMetadata(null));
		public static readonly DependencyProperty OkCommandParameterProperty =
			DependencyProperty.Register("OkCommandParameter", typeof(object), typeof(SecDialogBase), new PropertyMetadata(null));
		public static readonly DependencyProperty CancelCommandProperty =
			DependencyProperty.Register("CancelCommand", typeof(ICommand), typeof(SecDialogBase), new PropertyMetadata(null));
		public static readonly DependencyProperty CancelCommandParameterProperty =
			DependencyProperty.Register("CancelCommandParameter", typeof(object), typeof(SecDialogBase), new PropertyMetadata(null));
		public static readonly DependencyProperty YesCommandProperty =
			DependencyProperty.Register("YesCommand", typeof(ICommand), typeof(SecDialogBase), new PropertyMetadata(null));
		public static readonly DependencyProperty YesCommandParameterProperty =
			DependencyProperty.Register("YesCommandParameter", typeof(object), typeof(SecDialogBase), new PropertyMetadata(null));
		public static readonly DependencyProperty NoCommandProperty =
			DependencyProperty.Register("NoCommand", typeof(ICommand), typeof(SecDialogBase), new PropertyMetadata(null));
		public static readonly DependencyProperty NoCommandParameterProperty =
			DependencyProperty.Register("NoCommandParameter", typeof(object), typeof(SecDialogBase), new PropertyMetadata(null));
		public static readonly DependencyProperty GenericOneButtonLabelProperty =
			DependencyProperty.Register("GenericOneButtonLabel", typeof(string), typeof(SecDialogBase), new PropertyMetadata(null));
		public static readonly DependencyProperty GenericCommandProperty =
			DependencyProperty.Register("GenericCommand", typeof(ICommand), typeof(SecDialogBase), new PropertyMetadata(null));
		public static readonly DependencyProperty GenericCommandParameterProperty =
			DependencyProperty.Register("GenericCommandParameter", typeof(object), typeof(SecDialogBase), new PropertyMetadata(null));
		public static readonly DependencyProperty TryAgainCommandProperty =
			DependencyProperty.Register("TryAgainCommand", typeof(ICommand), typeof(SecDialogBase), new PropertyMetadata(null));
		public static readonly DependencyProperty TryAgainCommandParameterProperty =
			DependencyProperty.Register("TryAgainCommandParameter", typeof(object), typeof(SecDialogBase), new PropertyMetadata(null));
		public static readonly DependencyProperty SkipCommandProperty =
			DependencyProperty.Register("SkipCommand", typeof(ICommand), typeof(SecDialogBase), new PropertyMetadata(null));
		public static readonly DependencyProperty SkipCommandParameterProperty =
			DependencyProperty.Register("SkipCommandParameter", typeof(object), typeof(SecDialogBase), new PropertyMetadata(null));
		public static readonly DependencyProperty SkipAllCommandProperty =
			DependencyProperty.Register("SkipAllCommand", typeof(ICommand), typeof(SecDialogBase), new PropertyMetadata(null));
		public static readonly DependencyProperty SkipAllCommandParameterProperty =
			DependencyProperty.Register("SkipAllCommandParameter", typeof(object), typeof(SecDialogBase), new PropertyMetadata(null));
		/// <summary>
		/// OnImageSourcePathChanged pushes a new path into the cached PackAsset image if the
		/// template has already been applied.
		/// </summary>
		public static readonly DependencyProperty ImageSourcePathProperty =
            DependencyProperty.Register("ImageSourcePath", typeof(string), typeof(SecDialogBase), new PropertyMetadata(null, OnImageSourcePathChanged));
        public static readonly DependencyProperty IsTitleBarVisibleProperty =
            DependencyProperty.Register("IsTitleBarVisible", typeof(bool), typeof(SecDialogBase), new PropertyMetadata(true));
        /// <summary>
        /// The generic button is the default button unless this is set to false; IsGenericOneCancel
        /// below starts false.
        /// </summary>
        public static readonly DependencyProperty IsGenericOneDefaultProperty =
            DependencyProperty.Register("IsGenericOneDefault", typeof(bool), typeof(SecDialogBase), new PropertyMetadata(true));
        public static readonly DependencyProperty IsGenericOneCancelProperty =
			DependencyProperty.Register("IsGenericOneCancel", typeof(bool), typeof(SecDialogBase), new PropertyMetadata(false));

        /// <summary>
        /// The default label is read from SecStrings once, when the static field is initialised; a
        /// value set on an instance overrides it.
        /// </summary>
        public static readonly DependencyProperty OkButtonLabelProperty =
			DependencyProperty.Register("OkButtonLabel", typeof(string), typeof(SecDialogBase), new PropertyMetadata(Rentevia.Assets.Strings.SecStrings.LAB_Ok));

        public static readonly DependencyProperty CancelButtonLabelProperty =
            DependencyProperty.Register("CancelButtonLabel", typeof(string), typeof(SecDialogBase), new PropertyMetadata(Rentevia.Assets.Strings.SecStrings.LAB_Cancel));

        /// <summary>
        /// Points DefaultStyleKey at this type so the theme style keyed by SecDialogBase becomes
        /// the default style.
        /// </summary>
        static SecDialogBase()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(SecDialogBase), new FrameworkPropertyMetadata(typeof(SecDialogBase)));
		}

		public SecDialogBase()
		{
			// Binds Style as a dynamic resource keyed by the type, so a style with that key found
			// in the resource tree is applied and replaced if that resource changes later.
			this.SetResourceReference(StyleProperty, typeof(SecDialogBase));
			this.IsVisibleChanged += OnVisibleChanged;
		}
		
		public string ImageSourcePath
		{
			get { return (string)GetValue(ImageSourcePathProperty); }
			set { SetValue(ImageSourcePathProperty, value); }
		}

		public string Title
		{
			get { return (string)GetValue(TitleProperty); }
			set { SetValue(TitleProperty, value); }
		}

		public SecDialogIcon DialogIcon
		{
			get { return (SecDialogIcon)GetValue(DialogIconProperty); }
			set { SetValue(DialogIconProperty, value); }
		}

		public bool IsTitleBarVisible {
			get { return (bool)GetValue(IsTitleBarVisibleProperty); }
			set { SetValue(IsTitleBarVisibleProperty, value); }
		}

		public ICommand CancelSpinnerCommand
		{
			get { return (ICommand)GetValue(CancelSpinnerCommandProperty); }
			set { SetValue(CancelSpinnerCommandProperty, value); }
		}

		public bool IsIndeterminateProgress
		{
			get { return (bool)GetValue(IsIndeterminateProgressProperty); }
			set { SetValue(IsIndeterminateProgressProperty, value); }
		}

		public SecDialogButtonBar ButtonBar
		{
			get { return (SecDialogButtonBar)GetValue(ButtonBarProperty); }
			set { SetValue(ButtonBarProperty, value); }
		}
		
		public ICommand OkCommand
		{
			get { return (ICommand)GetValue(OkCommandProperty); }
			set { SetValue(OkCommandProperty, value); }
		}
		
		public object OkCommandParameter
		{
			get { return GetValue(OkCommandParameterProperty); }
			set { SetValue(OkCommandParameterProperty, value); }
		}
		
		public ICommand CancelCommand
		{
			get { return (ICommand)GetValue(CancelCommandProperty); }
			set { SetValue(CancelCommandProperty, value); }
		}
		
		public object CancelCommandParameter
		{
			get { return GetValue(CancelCommandParameterProperty); }
			set { SetValue(CancelCommandParameterProperty, value); }
		}
		
		public ICommand YesCommand
		{
			get { return (ICommand)GetValue(YesCommandProperty); }
			set { SetValue(YesCommandProperty, value); }
		}
		
		public object YesCommandParameter
		{
			get { return GetValue(YesCommandParameterProperty); }
			set { SetValue(YesCommandParameterProperty, value); }
		}
		
		public ICommand NoCommand
		{
			get { return (ICommand)GetValue(NoCommandProperty); }
			set { SetValue(NoCommandProperty, value); }
		}
		
		public object NoCommandParameter
		{
			get { return GetValue(NoCommandParameterProperty); }
			set { SetValue(NoCommandParameterProperty, value); }
		}
		
		public string GenericOneButtonLabel
		{
			get { return (string)GetValue(GenericOneButtonLabelProperty); }
			set { SetValue(GenericOneButtonLabelProperty, value); }
		}
		
		public ICommand GenericCommand
		{
			get { return (ICommand)GetValue(GenericCommandProperty); }
			set { SetValue(GenericCommandProperty, value); }
		}
		
		public object GenericCommandParameter
		{
			get { return GetValue(GenericCommandParameterProperty); }
			set { SetValue(GenericCommandParameterProperty, value); }
		}
		
		public ICommand TryAgainCommand
		{
			get { return (ICommand)GetValue(TryAgainCommandProperty); }
			set { SetValue(TryAgainCommandProperty, value); }
		}
		
		public object TryAgainCommandParameter
		{
			get { return GetValue(TryAgainCommandParameterProperty); }
			set { SetValue(TryAgainCommandParameterProperty, value); }
		}
		
		public ICommand SkipCommand
		{
			get { return (ICommand)GetValue(SkipCommandProperty); }
			set { SetValue(SkipCommandProperty, value); }
		}
		
		public object SkipCommandParameter
		{
			get { return GetValue(SkipCommandParameterProperty); }
			set { SetValue(SkipCommandParameterProperty, value); }
		}
		
		public ICommand SkipAllCommand
		{
			get { return (ICommand)GetValue(SkipAllCommandProperty); }
			set { SetValue(SkipAllCommandProperty, value); }
		}
		
		public object SkipAllCommandParameter
		{
			get { return GetValue(SkipAllCommandParameterProperty); }
			set { SetValue(SkipAllCommandParameterProperty, value); }
		}
		
		/// <summary>
		/// Filled only in OnApplyTemplate, so it stays empty until a template with the
		/// PrimaryButton parts has been applied.
		/// </summary>
		private readonly List<Button> primaryButtons = new List<Button>();
		public bool IsPrimaryButtonEnabled
		{
			get
			{
				// The fold starts at true and ANDs in each button, so it is true only when every
				// button is enabled; with an empty list it returns true.
				return primaryButtons.Aggregate(true, (b, nextButton) => b && nextButton.IsEnabled);
			}
			// Only buttons already in the list are changed; a value set before the template is
			// applied is not kept for buttons found later.
			set
			{
				foreach(Button b in primaryButtons)
				{
					b.IsEnabled = value;
				}
			}
		}
		public bool IsGenericOneDefault {
			get{ return (bool)GetValue(IsGenericOneDefaultProperty); }
			set{ SetValue (IsGenericOneDefaultProperty, value); }
		}
		public bool IsGenericOneCancel {
			get{ return (bool)GetValue(IsGenericOneCancelProperty);	}
			set{ SetValue(IsGenericOneCancelProperty, value); }
		}
		public string CancelButtonLabel {
			get{ return (string)GetValue(CancelButtonLabelProperty);}
			set{ SetValue(CancelButtonLabelProperty, value); }
		}

        public string OkButtonLabel {
			get{ return (string)GetValue(OkButtonLabelProperty);}
			set{SetValue(OkButtonLabelProperty, value);}
		}
		private Image packAsset = null;

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// GoToState has no effect before a template exists, so the current ButtonBar value is
			// re-applied here; a value that names no enum member gives null and is skipped.
			string btnBarName = Enum.GetName(typeof(SecDialogButtonBar), this.ButtonBar);
			if (btnBarName != null)
				VisualStateManager.GoToState(this, btnBarName, false);

			// The icon state is entered before the image check, so when a path is set the "Image"
			// state below is the one that wins.
			string dialogIconName = Enum.GetName(typeof(SecDialogIcon), this.DialogIcon);
			if (dialogIconName != null)
				VisualStateManager.GoToState(this, dialogIconName, false);

			// Cached so OnImageSourcePathChanged can load a later path without searching the
			// template again.
			this.packAsset = this.GetTemplateChild("PackAsset") as Image;
			if (this.packAsset != null && this.ImageSourcePath != null)
			{
				this.packAsset.SetPackSource(this.ImageSourcePath);
				VisualStateManager.GoToState(this, "Image", false);
			}

			Button primaryButton1 = this.GetTemplateChild("PrimaryButton1") as Button;
			// The Contains check keeps a button from being listed twice when the template is
			// applied again and returns the same instance.
			if (primaryButton1 != null && !primaryButtons.Contains(primaryButton1))
				primaryButtons.Add(primaryButton1);

			Button primaryButton2 = this.GetTemplateChild("PrimaryButton2") as Button;
			if (primaryButton2 != null && !primaryButtons.Contains(primaryButton2))
				primaryButtons.Add(primaryButton2);

			object title = this.GetTemplateChild("TitleContent");
		}
		/// <summary>
		/// Handles IsVisibleChanged, subscribed in the constructor; only the change to visible does
		/// anything.
		/// </summary>
		public void OnVisibleChanged(object sender, DependencyPropertyChangedEventArgs args)
		{
			if ((bool)args.NewValue)
			{
				// ContextIdle defers the Focus call until pending layout and render work has run,
				// so the dialog is on screen when it takes focus.
				this.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, 
					new Action(
						delegate()
						{
							this.Focus();
						}
				));
			}
		}

		/// <summary>
		/// Invokes an empty delegate synchronously at Render priority, so it returns only after the
		/// dispatcher has reached that priority, letting queued work of higher priority run first.
		/// </summary>
		protected void Refresh()
		{
			this.Dispatcher.Invoke(DispatcherPriority.Render, new Action(delegate{}));
		}

		private static void OnButtonBarChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			// The new enum value is mapped to its member name, which must match a visual state in
			// the template.
			string btnBarName = Enum.GetName(typeof(SecDialogButtonBar), args.NewValue);
			VisualStateManager.GoToState(sender as SecDialogBase, btnBarName, false);
		}
		private static void OnDialogIconChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			// Returns early if the sender is not a dialog or the value is not a SecDialogIcon.
			SecDialogBase target = sender as SecDialogBase;
			if (target == null || !(args.NewValue is SecDialogIcon))
				return;

			// While an image path is set, the "Image" state is kept and icon changes are ignored.
			if (target.ImageSourcePath != null)
				return;

			SecDialogIcon icon = (SecDialogIcon)args.NewValue;
			string dialogIconName = Enum.GetName(typeof(SecDialogIcon), icon);
			if (dialogIconName != null)
				VisualStateManager.GoToState(target, dialogIconName, false);
		}
		private static void OnImageSourcePathChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			var target = sender as SecDialogBase;
			if (target == null)
				return;

			// Clearing the path returns here and leaves the current visual state and image
			// unchanged.
			var newPath = args.NewValue as string;
			if (newPath == null)
				return;

			// A path set before the template is applied is not loaded here; OnApplyTemplate
			// applies it once the template part exists.
			if (target.packAsset != null)
			{
				target.packAsset.SetPackSource(newPath);
				VisualStateManager.GoToState(target, "Image", false);
			}
		}
    }
}
