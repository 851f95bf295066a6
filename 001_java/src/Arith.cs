using System;

/**
   * 由于Java的简单类型不能够精确的对浮点数进行运算，这个工具类提供精
   * 确的浮点数运算，包括加减乘除和四舍五入。
   **/

public class Arith {
	//默认除法运算精度
	private const int DEF_DIV_SCALE = 6;
	//这个类不能实例化
	private Arith() {
	}
	
	/**
   * 提供精确的加法运算。
   * @param v1被加数
   * @param v2加数
   * @return 两个参数的和
   */
	
	public static double add(double v1, double v2) {
		decimal b1 = new decimal(v1);
		decimal b2 = new decimal(v2);
		return (double)(decimal.Add(b1, b2));
	}
	
	/**
   * 提供精确的减法运算。
   * @param v1被减数
   * @param v2减数
   * @return 两个参数的差
   */
	
	public static double sub(double v1, double v2) {
		decimal b1 = new decimal(v1);
		decimal b2 = new decimal(v2);
		return (double)(decimal.Subtract(b1, b2));
	}
	
	/**
   * 提供精确的乘法运算。
   * @param v1被乘数
   * @param v2乘数
   * @return 两个参数的积
   */
	
	public static double mul(double v1, double v2) {
		decimal b1 = new decimal(v1);
		decimal b2 = new decimal(v2);
		return (double)(decimal.Multiply(b1, b2));
	}
	
	/**
   * 提供（相对）精确的除法运算。
   * @param v1被除数
   * @param v2除数
   * @return 两个参数的商
   */
	
	public static double div(double v1, double v2) {
		decimal b1 = new decimal(v1);
		decimal b2 = new decimal(v2);
		return (double)(decimal.Divide(b1, b2));
	}
	
	/**
	   * 提供指定精度的四舍五入处理。
	   * @param v 需要四舍五入的数字
	   * @param scale 小数点后保留几位
	   * @return 四舍五入后的结果
	   */
	public static double round(double v, int scale) {
		return (double)(decimal.Round(new decimal(v) , scale, MidpointRounding.AwayFromZero));
	}
	
	public static int round(double v) {
		return (int)java.Math.round(v);
	}
}
