using System.Text;
using System.Runtime.InteropServices;
using System.Threading;
namespace WirelessControl.Wireless
{
    public static class SendKey
    {
        [DllImport("user32.dll", EntryPoint = "keybd_event")]
        public static extern void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);

        public static void outCode(string barcode)
        {
            byte[] bytes = Encoding.Default.GetBytes(barcode);
 
           
            foreach (byte b in bytes)
            {
                byte vkey = b;
                bool shift = false;
                bool isvalid = true;
                //小写
                if (97 <= vkey && vkey <= 122)
                {
                    vkey =(byte)(vkey - 32);
                }
                //大写
                else if (65 <= vkey && vkey <= 90)
                {
                    shift = true;
                }
                //数字
                else if (48 <= vkey && vkey <= 57 )
                {
                }
                else if(vkey !=10 && vkey !=13 && vkey != 9)
                {
                    //标点
                    switch ((char)vkey)
                    {
                        case '!':
                            shift = true;//按下shift 
                            vkey = 49;
                            break;
                        case '@':
                            shift = true;
                            vkey = 50;
                            break;
                        case '#':
                            shift = true;
                            vkey = 51;
                            break;
                        case '$':
                            shift = true;
                            vkey = 52;
                            break;
                        case '%':
                            shift = true;
                            vkey = 53;
                            break;
                        case '^':
                            shift = true;
                            vkey = 54;
                            break;
                        case '&':
                            shift = true;
                            vkey = 55;
                            break;
                        case '*':
                            shift = true;
                            vkey = 56;
                            break;
                        case '(':
                            shift = true;
                            vkey = 57;
                            break;
                        case ')':
                            shift = true;
                            vkey = 48;
                            break;
                        case '-':
                            vkey = 189;
                            break;
                        case '_':
                            shift = true;
                            vkey = 189;
                            break;
                        case '=':
                            vkey = 187;
                            break;
                        case '+':
                            shift = true;
                            vkey = 187;
                            break;
                        case '\\':
                            vkey = 220;
                            break;
                        case '|':
                            shift = true;
                            vkey = 220;
                            break;
                        case '`':
                            vkey = 192;
                            break;
                        case '~':
                            shift = true;
                            vkey = 192;
                            break;
                        case '[':
                            vkey = 219;
                            break;
                        case '{':
                            shift = true;
                            vkey = 219;
                            break;
                        case ']':
                            vkey = 221;
                            break;
                        case '}':
                            shift = true;
                            vkey = 221;
                            break;
                        case ';':
                            vkey = 186;
                            break;
                        case ':':
                            shift = true;
                            vkey = 186;
                            break;
                        case '\'':
                            vkey = 222;
                            break;
                        case '\"':
                            shift = true;
                            vkey = 222;
                            break;
                        case '/':
                            vkey = 191;
                            break;
                        case '?':
                            shift = true;
                            vkey = 191;
                            break;
                        case '.':
                            vkey = 190;
                            break;
                        case '>':
                            shift = true;
                            vkey = 190;
                            break;
                        case ',':
                            vkey = 188;
                            break;
                        case '<':
                            shift = true;
                            vkey = 188;
                            break;
                        case ' ':
                            break;
                        default:
                            isvalid = false;
                            break;
                    }
                }
                if (isvalid)
                {
                    if (shift) keybd_event(0x10, 2, 0, 0);    //按下shift 
                    keybd_event(vkey, 2, 0, 0);               //按下vkey      
                    keybd_event(vkey, 2, 2, 0);               //松开vkey            
                    if (shift) keybd_event(0x10, 2, 2, 0);    //松开shift 
                }

                Thread.Sleep(10);
            }
        }
    }
}
