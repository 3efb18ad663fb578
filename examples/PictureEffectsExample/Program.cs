/*
 * Runs Negative on a 2 by 1 bitmap and prints its first pixel, (55, 155, 205), then prints the
 * size after RotateRight.
 */
using System;
using ZendaLio.Phone.PictureEffects.ImgLib;
using ZendaLio.Phone.PictureEffects.ImgLib.Filters;

var picture = new ProcessingBitmap(2, 1);
picture.Pixels[0] = new RGB(200, 100, 50);
picture.Pixels[1] = new RGB(0, 128, 255);

picture = new Negative().Apply(picture);
RGB pixel = picture.Pixels[0];
Console.WriteLine("Negative of (200, 100, 50): ({0}, {1}, {2})", pixel.R, pixel.G, pixel.B);

picture = new RotateRight().Apply(picture);
Console.WriteLine("Rotated right: {0} x {1}", picture.Width, picture.Height);
