/*
 * Runs a two-step intro wizard. _page tracks the current step: Next increments it and Skip
 * decrements it. SetScreen maps each value to an image and its text, or runs a view model command
 * once the value leaves the 0..1 range.
 */
using Android.App;
using Android.Content.PM;
using Android.Support.V7.Widget;
using Android.Widget;
using AlreRia.Core;
using AlreRia.Core.ViewModels;
using System;

namespace AlreRia.Droid.Views
{
    [Activity(Label = "LearnImageView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class LearnImageView :
        BaseView<LearnImageViewModel>
    {
        /// <summary>
        /// Starts at 0, the first step; the Math.Max call in ClickPrev keeps it from going below
        /// -1.
        /// </summary>
        private int _page;

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentViewBase(Resource.Layout.LearnImageView, "REGISTRATION COMPLETED");

            FindViewById<Button>(Resource.Id.btnNext).Click += ClickNext;
            FindViewById<Button>(Resource.Id.btnSkip).Click += ClickPrev;
            ActionBar.Hide();
            FindViewById<ImageView>(Resource.Id.imageView).SetImageResource(Resource.Drawable.intro_1);
            SetScreen();
            Constants.CloseApp += CloseModel;
        }

        private void ClickPrev(object sender, EventArgs e)
        {
            // From page 0 this gives -1, so Skip on the first step closes the wizard; from page 1
            // it returns to step one.
            _page = Math.Max(_page - 1, -1);
            SetScreen();
        }

        private void SetScreen()
        {
            // Example: from 0, Next gives 1, which shows the second image and Step2. Next again
            // gives 2, which hits default and runs NextCommand; any page of 2 or more does the
            // same.
            switch (_page)
            {
                case -1:
                    ViewModel.CloseCommand.Execute("");
                    break;
                case 0:
                    FindViewById<ImageView>(Resource.Id.imageView).SetImageResource(Resource.Drawable.intro_1);
                    FindViewById<EditText>(Resource.Id.txtWizardText).Text = Resources.GetString(Resource.String.Step1);
                    break;
                case 1:
                    FindViewById<ImageView>(Resource.Id.imageView).SetImageResource(Resource.Drawable.intro_2);
                    FindViewById<EditText>(Resource.Id.txtWizardText).Text = Resources.GetString(Resource.String.Step2);
                    break;
                default:
                    ViewModel.NextCommand.Execute("");
                    break;
            }
        }

        private void ClickNext(object sender, EventArgs e)
        {
            _page++;
            SetScreen();
        }
    }
}
