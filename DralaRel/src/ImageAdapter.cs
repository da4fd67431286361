/*
 * Supplies image views for a list or grid, one per entry in a fixed array of drawable resource
 * ids. Count is the array length. GetView either builds a new 85 by 85 center-cropped ImageView
 * with no padding or reuses the recycled one, then sets the resource for that position. GetItem
 * and GetItemId return null and 0 for every position, so callers cannot identify an item through
 * them.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;

namespace DralaRel
{
    public class ImageAdapter : BaseAdapter 
    {
		private Context context;	// app context

		// set to our icons
		private int[] thumbIds = {
			2130837803, 2130837774, 2130837775, 2130837773, 2130837577, 2130837776,
			2130837623, 2130837623, 2130837623, 2130837623, 2130837591, 2130837761,
			2130837786, 2130837785, 2130837784, 2130837624, 2130837626, 2130837652,
			2130837805, 2130837647, 2130837606, 2130837617, 2130837798, 2130837618,
			2130837619, 2130837807, 2130837610, 2130837611, 2130837612, 2130837620,
			2130837621, 2130837579, 2130837578, 2130837596, 2130837572, 2130837633,
			2130837601, 2130837597, 2130837588, 2130837615, 2130837627, 2130837599,
			2130837625, 2130837603, 2130837700, 2130837585, 2130837605, 2130837604,
			2130837701, 2130837582, 2130837801, 2130837581, 2130837653, 2130837654,
			2130837804, 2130837616, 2130837806, 2130837782, 2130837622, 2130837573,
			2130837600, 2130837602, 2130837590, 2130837639, 2130837789, 2130837647,
			2130837584, 2130837799, 2130837651, 2130837783, 2130837587, 2130837787,
			2130837762, 2130837793, 2130837795, 2130837790, 2130837796, 2130837792,
			2130837794, 2130837791, 2130837628, 2130837629, 2130837631, 2130837630,
			2130837632, 2130837650, 2130837648, 2130837649, 2130837607, 2130837772,
			2130837764, 2130837765, 2130837766, 2130837767, 2130837768, 2130837769,
			2130837770, 2130837771, 2130837589, 2130837614, 2130837802, 2130837763,
			2130837780, 2130837781, 2130837608, 2130837609, 2130837598, 2130837655,
			2130837574, 2130837809, 2130837583, 2130837583, 2130837586, 2130837592
		};
        
        // constructor
		public ImageAdapter(Context c) 
        {
			// The context is kept so that GetView can create new ImageView instances.
			context = c;
		}
        // returns the number of images
		public override int Count 
        {
			get { return thumbIds.Length; }
		}
        
        // returns the item
        public override Java.Lang.Object GetItem(int position) 
        { 
			return null;
		}
        
        // returns the ID of an item
		public override long GetItemId(int position) 
        {
			return 0;
		}
        
        // returns an ImageView view
		public override View GetView(int position, View convertView, ViewGroup parent) 
        {

			ImageView imageView;
			if (convertView == null) 
            {
				imageView = new ImageView(context);

				// AbsListView.LayoutParams suits views placed in a list or grid parent. The raw 85
				// values are pixels, so the on-screen size varies with screen density.
				imageView.LayoutParameters = new Android.Widget.AbsListView.LayoutParams(85,85);

				imageView.SetScaleType(ImageView.ScaleType.CenterCrop);

				imageView.SetPadding(0, 0, 0, 0);
			} 
            else 
            {
				// The cast relies on every recycled view being one this adapter created, since
				// GetView returns nothing but ImageView instances.
				imageView = (ImageView) convertView;
			}

			// position must be between 0 and Count minus 1, or the array access throws
			// IndexOutOfRangeException.
			imageView.SetImageResource(thumbIds[position]);

			return imageView;
		}
	}
}
