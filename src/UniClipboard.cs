/*
 * Static clipboard accessor whose value reads and writes UniClipboardHelper.PC.clipBoard.
 */
using UnityEngine;

public static class UniClipboard
{
    public static string value
    {
        get
        {
            return UniClipboardHelper.PC.clipBoard;
        }
        set
        {
            UniClipboardHelper.PC.clipBoard = value;
        }
    }
}
