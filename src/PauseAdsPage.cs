/*
 * Android activity that offers a five-minute ad pause in return for watching a rewarded video.
 * OnCreate builds the view tree in code inside the PauseAdsPage layout and records each created
 * view in disposables, which Dispose releases. The video button passes the static BoardPageCalling
 * and this page to AdHelper.ShowRewardAd. When RewardObtained is called back through
 * IRewardViewController, it starts the pause on that board page and rewires the same button to
 * navigate back.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Widget;

namespace LogicGames2
{
	[Activity]
	class PauseAdsPage : Activity, IRewardViewController
  {
    LinearLayout layout;
    RoundedButton videoButton;
    private CustomTextView titleLabel;
    private CustomImageView centralImage;
    private CustomTextView label2;

    /// <summary>
    /// Must be non-null by the time RewardObtained runs, because it is dereferenced there.
    /// </summary>
    public static BaseBoardPage BoardPageCalling { get; internal set; }

    /// <summary>
    /// Views created in OnCreate; Dispose releases them after the base class has been disposed.
    /// </summary>
    private List<IDisposable> disposables = new List<IDisposable>();

    protected override void OnCreate( Android.OS.Bundle savedInstanceState )
    {
      base.OnCreate( savedInstanceState );
      
      // Marks the first-time info as shown and saves the settings right away, as soon as this page
      // is created.
      AppDelegate.FirstTimeInfoShown = true;
      
      AppDelegate.SaveMainSettings(this);
     
      // Margin scaled for the screen and reused for every child's spacing.
      var margin = SizeHelper.ValueOf( 10 );

      this.SetContentView( Resource.Layout.PauseAdsPage );

      layout = this.FindViewById<LinearLayout>( Resource.Id.pauseAdsPageLayout );

      layout.SetGravity( Android.Views.GravityFlags.Center );
      layout.SetBackgroundColor( AppDelegate.BackgroundBrush );

			var label = LabelHelper.CreateLabel( this, "Logic Games", FontHelpers.TinyishFont11 );

			var layoutParams = new LinearLayout.LayoutParams( LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent );
			layoutParams.SetMargins( margin, margin, margin, 0 );
			label.LayoutParameters = layoutParams;
			label.Gravity = Android.Views.GravityFlags.Center;
			label.TextAlignment = Android.Views.TextAlignment.Center;

			layout.AddView( label );

			disposables.Add( label );
			

			var layout2 = new LinearLayout( this );
			layout2.Orientation = Android.Widget.Orientation.Horizontal;

			layout.AddView( layout2 );

			disposables.Add( layout2 );

			titleLabel = LabelHelper.CreateLabel( this, "...need to concentrate ?", FontHelpers.BiggerFont28, Android.Views.GravityFlags.Center );

			// Zero width with weight 1 makes the title fill the width of the horizontal row.
			layoutParams = new LinearLayout.LayoutParams( 0, LinearLayout.LayoutParams.WrapContent );
			layoutParams.SetMargins( margin, margin, margin, 0 );
			layoutParams.Weight = 1;

			titleLabel.LayoutParameters = layoutParams;

			layout2.AddView( titleLabel );

			disposables.Add( titleLabel );

      // Shrinks the title text so it fits its width.
      Grantland.Widget.AutofitHelper.Create(titleLabel );      

			centralImage = new CustomImageView( this );

			centralImage.SetImageDrawable( ImageHelper.LoadImage(this, "braintrain") );

			// Square image two thirds of the screen width, so a 1080-pixel screen gives 720 by
			// 720.
			layoutParams = new LinearLayout.LayoutParams( ( SizeHelper.ScreenWidth * 2 ) / 3, ( SizeHelper.ScreenWidth * 2 ) / 3 );
			layoutParams.SetMargins( margin, margin, margin, margin );
			centralImage.LayoutParameters = layoutParams;

			layout.AddView( centralImage );

			disposables.Add( centralImage );

      label2 = LabelHelper.CreateLabel(this, "• No more banners •\r\n• No more videos •\r\n+\r\n• Quick input panel •\r\n\r\nFor the next 5 minutes !", FontHelpers.MidFont18, Android.Views.GravityFlags.Center);

			// Zero height with weight 1 lets this label take the vertical space left over by its
			// siblings.
			layoutParams = new LinearLayout.LayoutParams( LinearLayout.LayoutParams.WrapContent, 0 );
			layoutParams.SetMargins( margin, margin, margin, margin );
			layoutParams.Weight = 1;

			label2.LayoutParameters = layoutParams;

			label2.TextAlignment = Android.Views.TextAlignment.Center;

			layout.AddView( label2 );

			disposables.Add( label2 );

			var layout3 = new LinearLayout( this );
			layout3.Orientation = Android.Widget.Orientation.Horizontal;
			layout3.SetGravity( Android.Views.GravityFlags.Center );
			layout3.LayoutParameters = new LinearLayout.LayoutParams( LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent );

			layout.AddView( layout3 );

			disposables.Add( layout3 );

      videoButton = new RoundedButton(this, "Yes, please ! (watch video)");

      videoButton.BorderWidth = 2;

			// Button spans the screen width minus both side margins; for example, 1080 with a
			// margin of 30 gives 1020.
			layoutParams = new LinearLayout.LayoutParams( SizeHelper.ScreenWidth - margin * 2, SizeHelper.ValueOfHeight( 50 ) );
			layoutParams.SetMargins( margin, margin, margin, margin );
			videoButton.LayoutParameters = layoutParams;

			videoButton.TextSize = FontHelpers.SmallerFont12;

			videoButton.Click += video_Click;
			videoButton.SetMaxLines( 1 );

			layout3.AddView( videoButton );

			disposables.Add( videoButton );
    }

    private void video_Click(object sender, EventArgs e)
    {
      AdHelper.ShowRewardAd(BoardPageCalling, this);
    }

    protected override void Dispose( bool disposing )
    {
      base.Dispose( disposing );

      // Each view is disposed inside its own try block, so one failure does not stop the rest from
      // being released.
      foreach ( var item in disposables )
      {
        try
        {
          item.Dispose();
        }
        catch
        {
        }
      }
    }

    private void VideoButtonBack_Click( object sender, EventArgs e )
    {
      NavigationHelpers.GoBack(this);
    }

    public void RewardObtained()
    {

      // Uses the application context; the 5 matches the duration promised in label2.
      Helpers.ShowAlert(Android.App.Application.Context, string.Format("Pause Ads Active for {0} minutes !", 5));

      BoardPageCalling.StartPauseAds();


      // Invalidate forces the title to redraw with its new text.
      titleLabel.SetText("Pause Ads Active !", TextView.BufferType.Normal);
      titleLabel.Invalidate();

      videoButton.SetText("Go Back !", TextView.BufferType.Normal);

      // Removing video_Click before adding the back handler means a second tap navigates back
      // instead of showing another ad.
      videoButton.Click -= video_Click;

      videoButton.Click += VideoButtonBack_Click;

    }
  }
}
