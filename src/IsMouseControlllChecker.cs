#if !UNITY_3_3
#endif

public enum ButtonOption {
    Click,
    Down,
    Up,
    Pressed
}
public enum Orient {
    right,
    up,
    forward
}
