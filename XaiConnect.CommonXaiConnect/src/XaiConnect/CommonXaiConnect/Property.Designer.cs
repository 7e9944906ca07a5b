namespace XaiConnect.CommonXaiConnect
{
    /// <summary>
    ///   지역화된 문자열 등을 찾기 위한 강력한 형식의 리소스 클래스입니다.
    /// </summary>
    // StronglyTypedResourceBuilder 클래스에서 ResGen 또는 Visual Studio와 같은 도구를 사용하여 
    // 자동으로 생성되었습니다.
    // 멤버를 추가하거나 제거하려면 .ResX 파일을 편집한 다음 /str 옵션을 사용하여 ResGen을 
    // 다시 실행하거나 VS 프로젝트를 다시 빌드하십시오.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Property
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Property()
        {
        }

        /// <summary>
        ///   이 클래스에서 사용하는 캐시된 ResourceManager 인스턴스를 반환합니다.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("A.A", typeof(Property).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   이 강력한 형식의 리소스 클래스를 사용하여 현재 스레드의 CurrentUICulture 속성을 
        ///   재정의합니다.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string Text001
        {
            get { return ResourceManager.GetString(da.dg.A(), resourceCulture); }
        }

        internal static string Text002
        {
            get { return ResourceManager.GetString(da.dg.a(), resourceCulture); }
        }

        internal static string Text003
        {
            get { return ResourceManager.GetString(da.dg.B(), resourceCulture); }
        }

        internal static string Text004
        {
            get { return ResourceManager.GetString(da.dg.b(), resourceCulture); }
        }

        internal static string Text005
        {
            get { return ResourceManager.GetString(da.dg.C(), resourceCulture); }
        }

        internal static string Text006
        {
            get { return ResourceManager.GetString(da.dg.c(), resourceCulture); }
        }

        internal static string Text007
        {
            get { return ResourceManager.GetString(da.dg.D(), resourceCulture); }
        }

        internal static string Text008
        {
            get { return ResourceManager.GetString(da.dg.d(), resourceCulture); }
        }

        internal static string Text009
        {
            get { return ResourceManager.GetString(da.dg.E(), resourceCulture); }
        }

        internal static string Text010
        {
            get { return ResourceManager.GetString(da.dg.e(), resourceCulture); }
        }

        internal static string Text011
        {
            get { return ResourceManager.GetString(da.dg.F(), resourceCulture); }
        }

        internal static string Text012
        {
            get { return ResourceManager.GetString(da.dg.f(), resourceCulture); }
        }

        internal static string Text013
        {
            get { return ResourceManager.GetString(da.dg.G(), resourceCulture); }
        }

        internal static string Text014
        {
            get { return ResourceManager.GetString(da.dg.g(), resourceCulture); }
        }

        internal static string Text015
        {
            get { return ResourceManager.GetString(da.dg.H(), resourceCulture); }
        }

        internal static string Text016
        {
            get { return ResourceManager.GetString(da.dg.h(), resourceCulture); }
        }

        internal static string Text017
        {
            get { return ResourceManager.GetString(da.dg.I(), resourceCulture); }
        }

        internal static string Text018
        {
            get { return ResourceManager.GetString(da.dg.i(), resourceCulture); }
        }

        internal static string Text019
        {
            get { return ResourceManager.GetString(da.dg.J(), resourceCulture); }
        }

        internal static string Text020
        {
            get { return ResourceManager.GetString(da.dg.j(), resourceCulture); }
        }

        internal static string Text021
        {
            get { return ResourceManager.GetString(da.dg.K(), resourceCulture); }
        }

        internal static string Text022
        {
            get { return ResourceManager.GetString(da.dg.k(), resourceCulture); }
        }

        internal static string Text023
        {
            get { return ResourceManager.GetString(da.dg.L(), resourceCulture); }
        }

        internal static string Text024
        {
            get { return ResourceManager.GetString(da.dg.l(), resourceCulture); }
        }

        internal static string Text025
        {
            get { return ResourceManager.GetString(da.dg.M(), resourceCulture); }
        }

        internal static string Text026
        {
            get { return ResourceManager.GetString(da.dg.m(), resourceCulture); }
        }

        internal static string Text027
        {
            get { return ResourceManager.GetString(da.dg.N(), resourceCulture); }
        }

        internal static string Text028
        {
            get { return ResourceManager.GetString(da.dg.n(), resourceCulture); }
        }

        internal static string Text029
        {
            get { return ResourceManager.GetString(da.dg.O(), resourceCulture); }
        }

        internal static string Text030
        {
            get { return ResourceManager.GetString(da.dg.o(), resourceCulture); }
        }

        internal static string Text031
        {
            get { return ResourceManager.GetString(da.dg.P(), resourceCulture); }
        }

        internal static string Text032
        {
            get { return ResourceManager.GetString(da.dg.p(), resourceCulture); }
        }

        internal static string Text033
        {
            get { return ResourceManager.GetString(da.dg.Q(), resourceCulture); }
        }

        internal static string Text034
        {
            get { return ResourceManager.GetString(da.dg.q(), resourceCulture); }
        }

        internal static string Text035
        {
            get { return ResourceManager.GetString(da.dg.R(), resourceCulture); }
        }

        internal static string Text036
        {
            get { return ResourceManager.GetString(da.dg.r(), resourceCulture); }
        }

        internal static string Text037
        {
            get { return ResourceManager.GetString(da.dg.S(), resourceCulture); }
        }

        internal static string Text038
        {
            get { return ResourceManager.GetString(da.dg.s(), resourceCulture); }
        }

        internal static string Text039
        {
            get { return ResourceManager.GetString(da.dg.T(), resourceCulture); }
        }

        internal static string Text040
        {
            get { return ResourceManager.GetString(da.dg.t(), resourceCulture); }
        }

        internal static string Text041
        {
            get { return ResourceManager.GetString(da.dg.U(), resourceCulture); }
        }

        internal static string Text042
        {
            get { return ResourceManager.GetString(da.dg.u(), resourceCulture); }
        }

        internal static string Text043
        {
            get { return ResourceManager.GetString(da.dg.V(), resourceCulture); }
        }

        internal static string Text044
        {
            get { return ResourceManager.GetString(da.dg.v(), resourceCulture); }
        }

        internal static string Text045
        {
            get { return ResourceManager.GetString(da.dg.W(), resourceCulture); }
        }

        internal static string Text046
        {
            get { return ResourceManager.GetString(da.dg.w(), resourceCulture); }
        }

        internal static string Text047
        {
            get { return ResourceManager.GetString(da.dg.X(), resourceCulture); }
        }

        internal static string Text048
        {
            get { return ResourceManager.GetString(da.dg.x(), resourceCulture); }
        }

        internal static string Text049
        {
            get { return ResourceManager.GetString(da.dg.Y(), resourceCulture); }
        }

        internal static string Text050
        {
            get { return ResourceManager.GetString(da.dg.y(), resourceCulture); }
        }

        internal static string Text051
        {
            get { return ResourceManager.GetString(da.dg.Z(), resourceCulture); }
        }

        internal static string Text052
        {
            get { return ResourceManager.GetString(da.dg.z(), resourceCulture); }
        }

        internal static string Text053
        {
            get { return ResourceManager.GetString(da.dg.aA(), resourceCulture); }
        }

        internal static string Text054
        {
            get { return ResourceManager.GetString(da.dg.aa(), resourceCulture); }
        }

        internal static string Text055
        {
            get { return ResourceManager.GetString(da.dg.aB(), resourceCulture); }
        }

        internal static string Text056
        {
            get { return ResourceManager.GetString(da.dg.ab(), resourceCulture); }
        }

        internal static string Text057
        {
            get { return ResourceManager.GetString(da.dg.aC(), resourceCulture); }
        }

        internal static string Text058
        {
            get { return ResourceManager.GetString(da.dg.ac(), resourceCulture); }
        }

        internal static string Text059
        {
            get { return ResourceManager.GetString(da.dg.aD(), resourceCulture); }
        }

        internal static string Text060
        {
            get { return ResourceManager.GetString(da.dg.ad(), resourceCulture); }
        }

        internal static string Text061
        {
            get { return ResourceManager.GetString(da.dg.aE(), resourceCulture); }
        }

        internal static string Text062
        {
            get { return ResourceManager.GetString(da.dg.ae(), resourceCulture); }
        }

        internal static string Text063
        {
            get { return ResourceManager.GetString(da.dg.aF(), resourceCulture); }
        }

        internal static string Text064
        {
            get { return ResourceManager.GetString(da.dg.af(), resourceCulture); }
        }

        internal static string Text065
        {
            get { return ResourceManager.GetString(da.dg.aG(), resourceCulture); }
        }

        internal static string Text066
        {
            get { return ResourceManager.GetString(da.dg.ag(), resourceCulture); }
        }

        internal static string Text067
        {
            get { return ResourceManager.GetString(da.dg.aH(), resourceCulture); }
        }

        internal static string Text068
        {
            get { return ResourceManager.GetString(da.dg.ah(), resourceCulture); }
        }

        internal static string Text069
        {
            get { return ResourceManager.GetString(da.dg.aI(), resourceCulture); }
        }

        internal static string Text070
        {
            get { return ResourceManager.GetString(da.dg.ai(), resourceCulture); }
        }

        internal static string Text071
        {
            get { return ResourceManager.GetString(da.dg.aJ(), resourceCulture); }
        }

        internal static string Text072
        {
            get { return ResourceManager.GetString(da.dg.aj(), resourceCulture); }
        }

        internal static string Text073
        {
            get { return ResourceManager.GetString(da.dg.aK(), resourceCulture); }
        }

        internal static string Text074
        {
            get { return ResourceManager.GetString(da.dg.ak(), resourceCulture); }
        }

        internal static string Text075
        {
            get { return ResourceManager.GetString(da.dg.aL(), resourceCulture); }
        }

        internal static string Text076
        {
            get { return ResourceManager.GetString(da.dg.al(), resourceCulture); }
        }

        internal static string Text077
        {
            get { return ResourceManager.GetString(da.dg.aM(), resourceCulture); }
        }

        internal static string Text078
        {
            get { return ResourceManager.GetString(da.dg.am(), resourceCulture); }
        }

        internal static string Text079
        {
            get { return ResourceManager.GetString(da.dg.aN(), resourceCulture); }
        }

        internal static string Text080
        {
            get { return ResourceManager.GetString(da.dg.an(), resourceCulture); }
        }

        internal static string Text081
        {
            get { return ResourceManager.GetString(da.dg.aO(), resourceCulture); }
        }

        internal static string Text082
        {
            get { return ResourceManager.GetString(da.dg.ao(), resourceCulture); }
        }

        internal static string Text083
        {
            get { return ResourceManager.GetString(da.dg.aP(), resourceCulture); }
        }

        internal static string Text084
        {
            get { return ResourceManager.GetString(da.dg.ap(), resourceCulture); }
        }

        internal static string Text085
        {
            get { return ResourceManager.GetString(da.dg.aQ(), resourceCulture); }
        }

        internal static string Text086
        {
            get { return ResourceManager.GetString(da.dg.aq(), resourceCulture); }
        }

        internal static string Text087
        {
            get { return ResourceManager.GetString(da.dg.aR(), resourceCulture); }
        }

        internal static string Text088
        {
            get { return ResourceManager.GetString(da.dg.ar(), resourceCulture); }
        }

        internal static string Text089
        {
            get { return ResourceManager.GetString(da.dg.aS(), resourceCulture); }
        }

        internal static string Text090
        {
            get { return ResourceManager.GetString(da.dg.@as(), resourceCulture); }
        }

        internal static string Text091
        {
            get { return ResourceManager.GetString(da.dg.aT(), resourceCulture); }
        }

        internal static string Text092
        {
            get { return ResourceManager.GetString(da.dg.at(), resourceCulture); }
        }

        internal static string Text093
        {
            get { return ResourceManager.GetString(da.dg.aU(), resourceCulture); }
        }

        internal static string Text094
        {
            get { return ResourceManager.GetString(da.dg.au(), resourceCulture); }
        }

        internal static string Text095
        {
            get { return ResourceManager.GetString(da.dg.aV(), resourceCulture); }
        }

        internal static string Text096
        {
            get { return ResourceManager.GetString(da.dg.av(), resourceCulture); }
        }

        internal static string Text097
        {
            get { return ResourceManager.GetString(da.dg.aW(), resourceCulture); }
        }

        internal static string Text098
        {
            get { return ResourceManager.GetString(da.dg.aw(), resourceCulture); }
        }

        internal static string Text099
        {
            get { return ResourceManager.GetString(da.dg.aX(), resourceCulture); }
        }

        internal static string Text100
        {
            get { return ResourceManager.GetString(da.dg.ax(), resourceCulture); }
        }

        internal static string Text101
        {
            get { return ResourceManager.GetString(da.dg.aY(), resourceCulture); }
        }

        internal static string Text102
        {
            get { return ResourceManager.GetString(da.dg.ay(), resourceCulture); }
        }

        internal static string Text103
        {
            get { return ResourceManager.GetString(da.dg.aZ(), resourceCulture); }
        }

        internal static string Text104
        {
            get { return ResourceManager.GetString(da.dg.az(), resourceCulture); }
        }

        internal static string Text105
        {
            get { return ResourceManager.GetString(da.dg.BA(), resourceCulture); }
        }

        internal static string Text106
        {
            get { return ResourceManager.GetString(da.dg.Ba(), resourceCulture); }
        }

        internal static string Text107
        {
            get { return ResourceManager.GetString(da.dg.BB(), resourceCulture); }
        }

        internal static string Text108
        {
            get { return ResourceManager.GetString(da.dg.Bb(), resourceCulture); }
        }

        internal static string Text109
        {
            get { return ResourceManager.GetString(da.dg.BC(), resourceCulture); }
        }

        internal static string Text110
        {
            get { return ResourceManager.GetString(da.dg.Bc(), resourceCulture); }
        }

        internal static string Text111
        {
            get { return ResourceManager.GetString(da.dg.BD(), resourceCulture); }
        }

        internal static string Text112
        {
            get { return ResourceManager.GetString(da.dg.Bd(), resourceCulture); }
        }

        internal static string Text113
        {
            get { return ResourceManager.GetString(da.dg.BE(), resourceCulture); }
        }

        internal static string Text114
        {
            get { return ResourceManager.GetString(da.dg.Be(), resourceCulture); }
        }

        internal static string Text115
        {
            get { return ResourceManager.GetString(da.dg.BF(), resourceCulture); }
        }

        internal static string Text116
        {
            get { return ResourceManager.GetString(da.dg.Bf(), resourceCulture); }
        }

        internal static string Text117
        {
            get { return ResourceManager.GetString(da.dg.BG(), resourceCulture); }
        }

        internal static string Text118
        {
            get { return ResourceManager.GetString(da.dg.Bg(), resourceCulture); }
        }

        internal static string Text119
        {
            get { return ResourceManager.GetString(da.dg.BH(), resourceCulture); }
        }

        internal static string Text120
        {
            get { return ResourceManager.GetString(da.dg.Bh(), resourceCulture); }
        }

        internal static string Text121
        {
            get { return ResourceManager.GetString(da.dg.BI(), resourceCulture); }
        }

        internal static string Text122
        {
            get { return ResourceManager.GetString(da.dg.Bi(), resourceCulture); }
        }

        internal static string Text123
        {
            get { return ResourceManager.GetString(da.dg.BJ(), resourceCulture); }
        }

        internal static string Text124
        {
            get { return ResourceManager.GetString(da.dg.Bj(), resourceCulture); }
        }

        internal static string Text125
        {
            get { return ResourceManager.GetString(da.dg.BK(), resourceCulture); }
        }

        internal static string Text126
        {
            get { return ResourceManager.GetString(da.dg.Bk(), resourceCulture); }
        }

        internal static string Text127
        {
            get { return ResourceManager.GetString(da.dg.BL(), resourceCulture); }
        }

        internal static string Text128
        {
            get { return ResourceManager.GetString(da.dg.Bl(), resourceCulture); }
        }

        internal static string Text129
        {
            get { return ResourceManager.GetString(da.dg.BM(), resourceCulture); }
        }

        internal static string Text130
        {
            get { return ResourceManager.GetString(da.dg.Bm(), resourceCulture); }
        }

        internal static string Text131
        {
            get { return ResourceManager.GetString(da.dg.BN(), resourceCulture); }
        }

        internal static string Text132
        {
            get { return ResourceManager.GetString(da.dg.Bn(), resourceCulture); }
        }

        internal static string Text133
        {
            get { return ResourceManager.GetString(da.dg.BO(), resourceCulture); }
        }

        internal static string Text134
        {
            get { return ResourceManager.GetString(da.dg.Bo(), resourceCulture); }
        }

        internal static string Text135
        {
            get { return ResourceManager.GetString(da.dg.BP(), resourceCulture); }
        }

        internal static string Text136
        {
            get { return ResourceManager.GetString(da.dg.Bp(), resourceCulture); }
        }

        internal static string Text137
        {
            get { return ResourceManager.GetString(da.dg.BQ(), resourceCulture); }
        }

        internal static string Text138
        {
            get { return ResourceManager.GetString(da.dg.Bq(), resourceCulture); }
        }

        internal static string Text139
        {
            get { return ResourceManager.GetString(da.dg.BR(), resourceCulture); }
        }

        internal static string Text140
        {
            get { return ResourceManager.GetString(da.dg.Br(), resourceCulture); }
        }

        internal static string Text141
        {
            get { return ResourceManager.GetString(da.dg.BS(), resourceCulture); }
        }

        internal static string Text142
        {
            get { return ResourceManager.GetString(da.dg.Bs(), resourceCulture); }
        }

        internal static string Text143
        {
            get { return ResourceManager.GetString(da.dg.BT(), resourceCulture); }
        }

        internal static string Text144
        {
            get { return ResourceManager.GetString(da.dg.Bt(), resourceCulture); }
        }

        internal static string Text145
        {
            get { return ResourceManager.GetString(da.dg.BU(), resourceCulture); }
        }

        internal static string Text146
        {
            get { return ResourceManager.GetString(da.dg.Bu(), resourceCulture); }
        }

        internal static string Text147
        {
            get { return ResourceManager.GetString(da.dg.BV(), resourceCulture); }
        }

        internal static string Text148
        {
            get { return ResourceManager.GetString(da.dg.Bv(), resourceCulture); }
        }

        internal static string Text149
        {
            get { return ResourceManager.GetString(da.dg.BW(), resourceCulture); }
        }

        internal static string Text150
        {
            get { return ResourceManager.GetString(da.dg.Bw(), resourceCulture); }
        }

        internal static string Text151
        {
            get { return ResourceManager.GetString(da.dg.BX(), resourceCulture); }
        }

        internal static string Text152
        {
            get { return ResourceManager.GetString(da.dg.Bx(), resourceCulture); }
        }

        internal static string Text153
        {
            get { return ResourceManager.GetString(da.dg.BY(), resourceCulture); }
        }

        internal static string Text154
        {
            get { return ResourceManager.GetString(da.dg.By(), resourceCulture); }
        }

        internal static string Text155
        {
            get { return ResourceManager.GetString(da.dg.BZ(), resourceCulture); }
        }

        internal static string Text156
        {
            get { return ResourceManager.GetString(da.dg.Bz(), resourceCulture); }
        }

        internal static string Text157
        {
            get { return ResourceManager.GetString(da.dg.bA(), resourceCulture); }
        }

        internal static string Text158
        {
            get { return ResourceManager.GetString(da.dg.ba(), resourceCulture); }
        }

        internal static string Text159
        {
            get { return ResourceManager.GetString(da.dg.bB(), resourceCulture); }
        }

        internal static string Text160
        {
            get { return ResourceManager.GetString(da.dg.bb(), resourceCulture); }
        }

        internal static string Text161
        {
            get { return ResourceManager.GetString(da.dg.bC(), resourceCulture); }
        }

        internal static string Text162
        {
            get { return ResourceManager.GetString(da.dg.bc(), resourceCulture); }
        }

        internal static string Text163
        {
            get { return ResourceManager.GetString(da.dg.bD(), resourceCulture); }
        }

        internal static string Text164
        {
            get { return ResourceManager.GetString(da.dg.bd(), resourceCulture); }
        }

        internal static string Text165
        {
            get { return ResourceManager.GetString(da.dg.bE(), resourceCulture); }
        }

        internal static string Text166
        {
            get { return ResourceManager.GetString(da.dg.be(), resourceCulture); }
        }

        internal static string Text167
        {
            get { return ResourceManager.GetString(da.dg.bF(), resourceCulture); }
        }
    }
}
