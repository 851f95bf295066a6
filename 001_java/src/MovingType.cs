public enum MovingType
{
    Vertical,   //垂直移動 || 水平空間展示
    
    Horizontal  //水平移動 || 垂直空間展示
}
