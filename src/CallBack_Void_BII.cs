public delegate void CallBack_Void_BII(bool b, int i1, int i2);
