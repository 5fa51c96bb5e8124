/*
 * File-open editor for picking an icon image. It limits the dialog to common image types, sets a
 * title taken from Languages.FmtResString, and preselects DefaultCalendar.png in the configured
 * icons folder.
 */
using DesktopiCalendar.Kernel;
using System.Windows.Forms.Design;

namespace DesktopiCalendar.GUI
{
    public class IconCustomFileNameEditor : FileNameEditor
    {
        private Setting objSetting = Setting.Instance();
        /// <summary>
        /// 初始化配置信息
        /// </summary>
        /// <param name="openFileDialog"></param>
        protected override void InitializeDialog(System.Windows.Forms.OpenFileDialog openFileDialog)
        {
            base.InitializeDialog(openFileDialog);
            openFileDialog.Filter = "Image Files(*.jpg;*.bmp;*.png;*.jpeg;*.gif)|*.jpg;*.bmp;*.png;*.jpeg;*.gif";
            openFileDialog.Title = Languages.FmtResString("formSkinEditOpenFileDialogTitleText");
            // AppCalendarIcons is joined by plain concatenation, so it needs its own trailing
            // separator.
            openFileDialog.FileName = objSetting.AppCalendarIcons + "DefaultCalendar.png"; 
        }
    }
}
