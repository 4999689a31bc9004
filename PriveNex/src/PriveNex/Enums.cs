/*
 * Declares a status-reporting delegate and three small enums; the Rounding enum sets the precision
 * that IAreaUOM.AreaMeasure applies.
 */
using System.Windows.Forms;
using PriveNex;
using PriveNex.Tools;
using System.Drawing.Imaging;

namespace PriveNex
{
    public delegate void ReportStatusEventHandler(string status);

    public enum RiseAndRunDirection
    {
        Left,
        Right,
        Top,
        Bottom,
        Parallel
    }

    public enum WhatMoved
    {
        Start,
        End,
        DontKnow
    }

    public enum Rounding
    {
        Whole,
        Tenths,
        Hundredths
    }
}
