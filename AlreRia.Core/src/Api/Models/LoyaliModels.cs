/*
 * Defines loyalty-point items: tasks that earn points and can send the user to IoT devices through
 * their parent view model, and benefits that spend points.
 */
using System;
using AlreRia.Core.ViewModels;

namespace AlreRia.Core.Api.Models
{
    public class EarnLoyaliti
    {
		private EarnLoyalitiViewModel _parent;

		public EarnLoyaliti(EarnLoyalitiViewModel parent)
		{
			_parent = parent;
		}

        public string Task;
        public string Descriprion;
        public int Points;

		/// <summary>
		/// Has an event-handler signature so it can be attached to a UI event; it needs a non-null
		/// parent.
		/// </summary>
		public void CallIotDevices(object sender, EventArgs e)
		{
			_parent.GotoIotDevices();
		}
    }

	public class SpendLoyaliti
	{
        public string BrandImage;
        public string Benefit;
        public int Points;
        public string UsePoint;
	}

}
