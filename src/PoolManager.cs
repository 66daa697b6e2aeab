/*
 * Holds the Reset methods the pools register; invoking resetPools returns every pooled object.
 */
using UnityEngine;

public class PoolManager : MonoBehaviour
{
	public static CallBack resetPools;
}
