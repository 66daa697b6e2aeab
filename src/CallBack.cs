/*
 * A parameterless callback, as handed to BlackScreen.Fade and kept by PoolManager and GoldManager.
 */
public delegate void CallBack();
