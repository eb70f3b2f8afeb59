/*
 * Names serial line speeds, and each member's int value is the rate itself, so a cast gives the
 * number.
 */
namespace CoreNET
{
  public enum BaudRates : int
  {
    BR_600 = 600,
    BR_1200 = 1200,
    BR_2400 = 2400,
    BR_4800 = 4800,
    BR_9600 = 9600,
    BR_14400 = 14400,
    BR_19200 = 19200,
    BR_38400 = 38400,
    BR_57600 = 57600,
    BR_115200 = 115200,
    BR_230400 = 230400,
    BR_460800 = 460800,
    BR_921600 = 921600,
  }
}
