/*
 * Network types: single play at 0 and internet multiplayer at 1.
 */
using System;

public enum NetworkType
{
	Single,
	MultiPlayer_Internet
}
