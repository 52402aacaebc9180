using UnityEngine;

/// <summary>
/// The same lazily resolved singleton as UGUI_SingeltonBase, under the name the services use.
/// </summary>
public class SingeltonBase<T> : UGUI_SingeltonBase<T> where T : UnityEngine.Component
{
}
