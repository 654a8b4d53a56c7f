namespace PulsanteSecondario
{
    // The designer half of the partial class: the fields the code half uses.
    public partial class PulsanteSecondario
    {
        private System.ComponentModel.IContainer components = null;
        private System.Drawing.Image Image1;
        private System.Drawing.Image Image2;
        private int ImageAct;
        private bool ImageSl;
    }
}
