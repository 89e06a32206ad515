/// <summary>
/// Two result codes with explicit values 400002 and 400003.
/// </summary>
public enum enum_Exception{
	
	
	标题太长或者内容太多  = 400002 , 
	提交成功 = 400003 , 
	
}
