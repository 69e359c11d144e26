/*
 * Serializable entry pairing an ad network with an integer weight, default 1.
 */
using UnityEngine;
using System;

[Serializable]
public class AdNetworkProfile
{

  [SerializeField]
  public AdNetworkType network;

  [SerializeField]
  public int weight = 1;
}
