using UnityEngine;

/// <summary>
/// 数学公式
/// </summary>
public class MyFUNC
{
	public static float getX_(float angle,float r)
	{
		return Mathf.Cos(angle*Mathf.PI/180)*r;
	}
	
	public static float getY_(float angle,float r)
	{
		return Mathf.Sin(angle*Mathf.PI/180)*r;
	}
	
	/// <summary>
	/// 获取两点与 X轴 正方向的角度（返回值 -180~180）
	/// </summary>
	/// <returns>The angle.</returns>
	/// <param name="x1">The first value.</param>
	/// <param name="y1">The second value.</param>
	/// <param name="x2">The third value.</param>
	/// <param name="y2">The fourth value.</param>
	public static float getAngle(float x1,float y1,float x2,float y2){
		return getAngle_radian( x1, y1, x2, y2) * 180f / Mathf.PI;
	}

	/// <summary>
	/// 获取两点与 X轴 正方向的弧度（返回值 -PI~PI）
	/// </summary>
	/// <returns>The angle.</returns>
	/// <param name="x1">The first value.</param>
	/// <param name="y1">The second value.</param>
	/// <param name="x2">The third value.</param>
	/// <param name="y2">The fourth value.</param>
	public static float getAngle_radian(float x1,float y1,float x2,float y2){
		return Mathf.Atan2((y2-y1)*1000,(x2-x1)*1000);
	}
	/// <summary>
	/// 获取角度此时的象限
	/// </summary>
	/// <returns>The quartile.</returns>
	/// <param name="angle">Angle.</param>
	public static int getQuartile(float angle)
	{
		angle +=360;
		angle %= 360;
		if (angle >= 0 && angle < 90)
			return 1;
		if (angle >= 90 && angle < 180)
			return 2;
		if (angle >= 180 && angle < 270)
			return 3;
		if (angle >= 270 && angle < 360)
			return 4;
		return 0;

	}

	/// <summary>
	/// 获取开始角度转向结束角度的标示
	/// </summary>
	/// <returns>The angel to end angel.</returns>
	/// <param name="startAngle">Start angle.朝向</param>
	/// <param name="endAngle">End angle.目标</param>
	/// <param name="angleMax">Angle max.误差范围</param>
	public static int getStartAngelToEndAngleType(float startAngle, float endAngle, float angleMax)
	{
		int type=0;
		startAngle += 360;
		startAngle %= 360;
		int q = getQuartile (startAngle);
		endAngle += 360;
		endAngle %= 360;
		int q_ = getQuartile (endAngle);
		if (Mathf.Abs (endAngle - startAngle) < angleMax || 360 - Mathf.Abs (endAngle - startAngle) < angleMax)
			return 0;

		if (q_ == 1) {
			if (q == 1) {
				if (Mathf.Abs (endAngle - startAngle) < angleMax) {
					type = 0;
				} else if (endAngle > startAngle)
					type=1;
				else
					type=-1;
			} else if (q == 2) {
				type=-1;
			} else if (q==3) {
				if(startAngle-endAngle>180)
					type=1;
				else 
					type=-1;
			} else if (q == 4)
				type=1;
		} else if (q_ == 2) {
			if (q == 1)
				type=1;
			else if (q == 2)
			{
				if (Mathf.Abs (endAngle - startAngle) < angleMax) {
					type = 0;
				} else if (endAngle > startAngle)
					type=1;
				else
					type=-1;			}
			else if (q==3)
				type=-1;
			else if (q == 4){
				if(startAngle-endAngle>180)
					type=1;
				else 
					type=-1;
			}
		}else if (q_ == 3) {
			if (q == 1) {
				if(endAngle-startAngle>180)
					type=-1;
				else 
					type=1;
			} else if (q == 2)
				type=1;
			else if (q==3)
			{
				if (Mathf.Abs (endAngle - startAngle) < angleMax) {
					type = 0;
				} else if (endAngle > startAngle)
					type=1;
				else
					type=-1;
				}
			else if (q == 4)
				type=-1;
		}else  if (q_ == 4) {
			if (q == 1)
				type=-1;
			else if (q == 2){
				if(endAngle-startAngle>180)
					type=-1;
				else 
					type=1;
			}else if (q==3)
				type=1;
			else if (q == 4)
			{
				if (Mathf.Abs (endAngle - startAngle) < angleMax) {
					type = 0;
				} else if (endAngle > startAngle)
					type=1;
				else
					type=-1;
				}
		}
		return type;
	}
}
