/*
 * A PictureBox subclass that adds no members or behaviour of its own.
 */
using System.Windows.Forms;

namespace camera
{
    public class MyPictureBox : PictureBox
    {
    }
}
