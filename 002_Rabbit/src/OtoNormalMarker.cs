/*
 * Plain single-time note marker that takes all its behavior from OtoPinpointNoteMarker.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Ex = System.Math;
using Yield = System.Collections.IEnumerator;

public class OtoNormalMarker : OtoPinpointNoteMarker
{
}
