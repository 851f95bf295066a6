// The SafeManager keys (Evnenia_Data_Setting) under the name the friend screens use for them.
global using SafeStringType = Evnenia_Data_Setting;
