/*
 * Parses a spring-back entry: one character gives only the type with defaults; longer strings
 * split into type, animation, boss-hurt flag and extra data.
 */
using System;

public class SpringBackData
{
	public int Type;
	public string AnimationName;
	public bool BossHurt;
	public string ExtraData;

	public SpringBackData(string str)
	{
		if (str.Length == 1)
		{
			Type = int.Parse(str);
			AnimationName = "-1";
			BossHurt = true;
			ExtraData = "-1";
		}
		else
		{
			string[] info = str.Split(new char[] { ',' });
			Type = int.Parse(info[0]);
			AnimationName = info[1];
			BossHurt = int.Parse(info[2]) == 1 ? true : false;
			ExtraData = info[3];
		}
	}
}
