/*
 * File-open editor used by the picture properties. It keeps the base dialog setup, then restricts
 * files to common image types and sets a title taken from Languages.FmtResString.
 */
using DesktopiCalendar.Kernel;
using System.Windows.Forms.Design;

namespace DesktopiCalendar.GUI
{

    public class ImgCustomFileNameEditor : FileNameEditor
    {
        /// <summary>
        /// 初始化配置信息
        /// </summary>
        /// <param name="openFileDialog"></param>
        protected override void InitializeDialog(System.Windows.Forms.OpenFileDialog openFileDialog)
        {
            base.InitializeDialog(openFileDialog);
            openFileDialog.Filter = "Image Files(*.jpg;*.bmp;*.png;*.jpeg;*.gif)|*.jpg;*.bmp;*.png;*.jpeg;*.gif";
            openFileDialog.Title = Languages.FmtResString("formSkinEditOpenFileDialogTitleText");
        }
    }
}
