/*
 * Detail page for one historical alarm, with the master's general menu hidden: its Save toolbar
 * button passes the note posted in the form field alarmnote to the AlarmHistory control, which
 * stores the alarm instance.
 */
namespace Dalvato.Go.Presentation.Web.Alarms
{
    using System;

    using Dalvato.Go.Constants;
    using Dalvato.Go.Presentation.Web.UC;

    public class AlarmHistory03_dets : WebPage
    {
        protected PageTitle PageTitle1;
        protected ToolBar ToolBar1;
        protected AlarmHistory AlarmHistory1;

        protected internal override void OnInit(EventArgs e)
        {
            Master.Controls["MenuGeneralArea"].Visible = false;
            base.OnInit(e);
            ToolBar1.ButtonClick += new ButtonClickEventHandler(this.PageToolbar1_ButtonClick);
        }

        private void PageToolbar1_ButtonClick(object sender, ToolbarEventArgs ea)
        {
            if (ea.ToolbarButtonType == ToolbarButtonType.SavePage)
            {
                // The note is read from the raw form, not from a server control; if the field was
                // not posted this is null, and it is passed on as is.
                string alarmNote = Request.Form["alarmnote"];
                AlarmHistory1.SaveAlarmInstance(alarmNote);
            }
        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
        }

        protected override void SetTitle()
        {
        }
    }
}
