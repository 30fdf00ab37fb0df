/*
 * Greys out a form by covering it with a dimmed greyscale snapshot of itself, and later removes
 * that cover. FormDisable draws the whole window into a bitmap, redraws the client portion of that
 * bitmap onto itself through a colour matrix, and shows the result in a named PictureBox placed
 * above all other controls. FormEnable finds that PictureBox by its name. The PictureBox Tag
 * counts nested disable calls, so each FormDisable needs a matching FormEnable before the cover
 * goes away.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

namespace Support{
  internal static class FXClass{
    public static Form FormDisable(this Form form){
      if(form==null)return null;
      if(form.IsDisposed)return null;
      // A minimised or collapsed form has no client area to capture, so this call does nothing.
      if(form.ClientSize.Width==0 || form.ClientSize.Height==0)
        return form;
      foreach(Control ctl in form.Controls){
        if(ctl.Name=="_DisableForm_PictureBox"){
          // A repeated disable only raises the count and takes no new snapshot.
          ctl.Tag=(int)ctl.Tag+1;
          return form;
        }
      }
      Bitmap bmp=new Bitmap(form.Width, form.Height, PixelFormat.Format24bppRgb);
      Graphics g=Graphics.FromImage(bmp);
      g.CompositingMode=System.Drawing.Drawing2D.CompositingMode.SourceCopy;
      g.CompositingQuality=System.Drawing.Drawing2D.CompositingQuality.HighSpeed;
      g.InterpolationMode=System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
      g.SmoothingMode=System.Drawing.Drawing2D.SmoothingMode.None;
      form.DrawToBitmap(bmp, new Rectangle(0, 0, form.Width, form.Height));
      float factor=0.75f;
      // Each output channel becomes the 0.30/0.59/0.11 luminance blend of red, green and blue,
      // scaled by 0.75, so white turns into grey of about 191.
      ColorMatrix cm=new ColorMatrix(new float[][]{
        new float[]{0.30f*factor, 0.30f*factor, 0.30f*factor, 0, 0},
        new float[]{0.59f*factor, 0.59f*factor, 0.59f*factor, 0, 0},
        new float[]{0.11f*factor, 0.11f*factor, 0.11f*factor, 0, 0},
        new float[]{0,              0,              0,              1, 0, 0},
        new float[]{0,              0,              0,              0, 1, 0},
        new float[]{0,              0,              0,              0, 0, 1}
      });
      ImageAttributes ia=new ImageAttributes();
      ia.SetColorMatrix(cm);
      // The source is offset by the resize border and caption height, which moves the client area
      // to the bitmap's top-left corner, where the PictureBox shows it.
      g.DrawImage(bmp, new Rectangle(0, 0, form.ClientRectangle.Width, form.ClientRectangle.Height),
        SystemInformation.HorizontalResizeBorderThickness,
        SystemInformation.VerticalResizeBorderThickness+SystemInformation.CaptionHeight,
        form.ClientRectangle.Width, form.ClientRectangle.Height, GraphicsUnit.Pixel, ia);
      PictureBox pb=new PictureBox();
      pb.Name="_DisableForm_PictureBox";
      pb.Tag=1;
      pb.Bounds=new Rectangle(0, 0, form.ClientSize.Width, form.ClientSize.Height);
      pb.Image=bmp;
      pb.Parent=form;
      pb.BringToFront();
      pb.Visible=true;
      return form;
    }
    public static void FormEnable(this Form form){
      if(form==null)return;
      if(form.IsDisposed)return;
      foreach(Control ctl in form.Controls){
        if(ctl.Name=="_DisableForm_PictureBox"){
          // The cover is disposed, and the form repainted, only once the count drops back to zero.
          ctl.Tag=(int)ctl.Tag-1;
          if((int)ctl.Tag==0){
            ctl.Dispose();
            if(form.ClientSize.Width!=0 && form.ClientSize.Height!=0)
              form.Refresh();
          }
        }
      }
    }
  }
}
