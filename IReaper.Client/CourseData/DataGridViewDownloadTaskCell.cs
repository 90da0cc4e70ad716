/*
 * Renders each bound Course row as a strip of seven file-type icons. An icon is bright when that
 * file's status is Online, light for any other status, and a blank slot when the file is missing.
 * The static constructor loads and sizes the shared bitmaps once. GetFormattedValue finds the
 * row's Course, clears the one shared canvas and has DrawOldCourse paint onto it. As a result,
 * every cell returns the same Bitmap object, holding whatever the most recent call drew.
 */
namespace IReaper.CourseData
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using IReaper.FileData;

    public class DataGridViewDownloadTaskCell : DataGridViewImageCell
    {
        /// <summary>
        /// Normal icons for files whose status is Online. Each has white made transparent so it
        /// blends with the cell background.
        /// </summary>
        private static Bitmap pptImage;
        private static Bitmap codeImage;
        private static Bitmap videoImage;
        private static Bitmap qaImage;
        private static Bitmap mp3Image;
        private static Bitmap mp4Image;
        private static Bitmap zuneImage;

        /// <summary>
        /// Light counterparts, drawn for files in any status other than Online.
        /// </summary>
        private static Bitmap pptLightImage;
        private static Bitmap codeLightImage;
        private static Bitmap videoLightImage;
        private static Bitmap qaLightImage;
        private static Bitmap mp3LightImage;
        private static Bitmap mp4LightImage;
        private static Bitmap zuneLightImage;

        /// <summary>
        /// completeImage is the shared 220 by 20 canvas returned for Course rows; emptyImage is
        /// returned when no Course is found.
        /// </summary>
        private static Bitmap completeImage;
        private static Bitmap emptyImage;

        /// <summary>
        /// A single Graphics bound to completeImage, shared by all cells and reused for every
        /// paint.
        /// </summary>
        private static Graphics g;

        static DataGridViewDownloadTaskCell()
        {
            // Each of the seven icons reserves 30 pixels: a 10 pixel gap plus a 20 pixel icon. One
            // trailing 10 pixel gap is then added, so width ends at 7 * 30 + 10 = 220. This
            // matches the offsets 10 through 190 used in DrawOldCourse.
            int width = 0;

            width += 10;
            pptImage = (Bitmap)IReaper.Properties.Resources.ResourceManager.GetObject("PPT_Small");
            pptImage.MakeTransparent(Color.White);
            width += 20;

            width += 10;
            codeImage = (Bitmap)IReaper.Properties.Resources.ResourceManager.GetObject("Code_Small");
            codeImage.MakeTransparent(Color.White);
            width += 20;

            width += 10;
            videoImage = (Bitmap)IReaper.Properties.Resources.ResourceManager.GetObject("Video_Small");
            videoImage.MakeTransparent(Color.White);
            width += 20;

            width += 10;
            // The qa resource is scaled to a 20 by 20 thumbnail so it fits its slot.
            qaImage = (Bitmap)IReaper.Properties.Resources.qa.GetThumbnailImage(20, 20, null, IntPtr.Zero);
            qaImage.MakeTransparent(Color.White);
            width += 20;

            width += 10;
            mp3Image = IReaper.Properties.Resources.mp3;
            mp3Image.MakeTransparent(Color.White);
            width += 20;

            width += 10;
            mp4Image = IReaper.Properties.Resources.mp4;
            mp4Image.MakeTransparent(Color.White);
            width += 20;

            width += 10;
            zuneImage = IReaper.Properties.Resources.Zune;
            zuneImage.MakeTransparent(Color.White);
            width += 20;

            width += 10;
            pptLightImage = (Bitmap)IReaper.Properties.Resources.ResourceManager.GetObject("PPT_Light");
            pptLightImage.MakeTransparent(Color.White);

            codeLightImage = (Bitmap)IReaper.Properties.Resources.ResourceManager.GetObject("Code_Light");
            codeLightImage.MakeTransparent(Color.White);

            videoLightImage = (Bitmap)IReaper.Properties.Resources.ResourceManager.GetObject("Video_Light2");
            videoLightImage.MakeTransparent(Color.White);

            qaLightImage = (Bitmap)IReaper.Properties.Resources.lightqa.GetThumbnailImage(20, 20, null, IntPtr.Zero);
            qaLightImage.MakeTransparent(Color.White);

            mp3LightImage = IReaper.Properties.Resources.mp3_Gray;
            mp3LightImage.MakeTransparent(Color.White);

            mp4LightImage = IReaper.Properties.Resources.mp4_Gray;
            mp4LightImage.MakeTransparent(Color.White);

            zuneLightImage = IReaper.Properties.Resources.Zune_Gray;
            zuneLightImage.MakeTransparent(Color.White);

            completeImage = new Bitmap(width, 20, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

            emptyImage = new Bitmap(width, 20, System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
            emptyImage.MakeTransparent(Color.Black);

            g = Graphics.FromImage(completeImage);
        }

        protected override object GetFormattedValue(object value,
                                                  int rowIndex,
                                          ref DataGridViewCellStyle cellStyle,
                                                  System.ComponentModel.TypeConverter valueTypeConverter,
                                                  System.ComponentModel.TypeConverter formattedValueTypeConverter,
                                                    DataGridViewDataErrorContexts context)
        {
            // Only indexes beyond Count return here. An index equal to Count, or below zero, makes
            // the indexer throw and is handled by the catch below.
            if (this.DataGridView.Rows.Count < rowIndex)
            {
                return emptyImage;
            }

            Course course = null;

            try
            {
                course = this.DataGridView.Rows[rowIndex].DataBoundItem as Course;
            }
            catch
            {
                return emptyImage;
            }

            // Rows bound to anything other than a Course get the blank image.
            if (course == null)
            {
                return emptyImage;
            }
            else
            {
                // Clearing is needed because the canvas is reused. Without it, icons from the
                // previously formatted row would remain in slots that this row leaves empty.
                g.Clear(Color.Transparent);

                // Courses that count as new get the cleared, fully transparent canvas with no
                // icons.
                if (Course.IsNewCourse(course) == false)
                {
                    DrawOldCourse(course);
                }

                return completeImage;
            }
        }

        /// <summary>
        /// Draws the slots left to right in this order: PPT, video, WMV (shown with the Zune
        /// icons), MP3, MP4, code, QA. They sit at x = 10, 40, 70, 100, 130, 160 and 190, with the
        /// top edge at 0.
        /// </summary>
        private void DrawOldCourse(Course course)
        {
            CourseFileData code = course.Code;
            CourseFileData video = course.Video;
            CourseFileData ppt = course.PPT;
            CourseFileData qa = course.QA;
            CourseFileData mp3 = course.MP3;
            CourseFileData mp4 = course.MP4;
            CourseFileData wmv = course.WMV;

            int offset = 10;

            if (ppt == null)
            {
                // A missing file draws the transparent blank image, leaving the slot empty.
                g.DrawImage(emptyImage, offset, 0);
            }
            else
            {
                if (ppt.LifetimeStatue == LifetimePosition.Online) g.DrawImage(pptImage, offset, 0);
                else g.DrawImage(pptLightImage, offset, 0);
            }

            offset += 30;

            if (video == null) g.DrawImage(emptyImage, offset, 0);
            else if (video.LifetimeStatue == LifetimePosition.Online) g.DrawImage(videoImage, offset, 0);
            else g.DrawImage(videoLightImage, offset, 0);

            offset += 30;

            if (wmv == null) g.DrawImage(emptyImage, offset, 0);
            else if (wmv.LifetimeStatue == LifetimePosition.Online) g.DrawImage(zuneImage, offset, 0);
            else g.DrawImage(zuneLightImage, offset, 0);

            offset += 30;
            
            if (mp3 == null) g.DrawImage(emptyImage, offset, 0);
            else if (mp3.LifetimeStatue == LifetimePosition.Online) g.DrawImage(mp3Image, offset, 0);
            else g.DrawImage(mp3LightImage, offset, 0);

            offset += 30;

            if (mp4 == null) g.DrawImage(emptyImage, offset, 0);
            else if (mp4.LifetimeStatue == LifetimePosition.Online) g.DrawImage(mp4Image, offset, 0);
            else g.DrawImage(mp4LightImage, offset, 0);

            offset += 30;

            if (code == null) g.DrawImage(emptyImage, offset, 0);
            else if (code.LifetimeStatue == LifetimePosition.Online) g.DrawImage(codeImage, offset, 0);
            else g.DrawImage(codeLightImage, offset, 0);

            offset += 30;

            if (qa == null) g.DrawImage(emptyImage, offset, 0);
            else if (qa.LifetimeStatue == LifetimePosition.Online) g.DrawImage(qaImage, offset, 0);
            else g.DrawImage(qaLightImage, offset, 0);
        }
    }
}
