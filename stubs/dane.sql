-- Przykładowe dane kadrowe dla zamienników serwerów (stubs/start.sh); 104 nie ma użytkownika w AD, umowa 105 wygasła
INSERT INTO K_BKODY (KODNUM, KODSYMB, TRESC) VALUES (54, 'WAW', 'Warszawa'), (54, 'KRK', 'Kraków'), (5, 'KIER', 'Kierownik'), (5, 'PROG', 'Programista'), (5, 'ANAL', 'Analityk'), (2, 'IT', 'Informatyka'), (2, 'FIN', 'Finanse');
INSERT INTO K_K1 (NREWID, REGION, ST, KM, DU, DR) VALUES (101, 'WAW', 'KIER', 'IT', '20150301', ''), (102, ' krk', 'PROG', 'IT', '20200101', '29991231'), (103, '', 'ANAL', 'FIN', '20210601', ''), (104, 'WAW', 'PROG', 'IT', '20220101', ''), (105, 'KRK', 'ANAL', 'FIN', '20100101', '20201231');
INSERT INTO K_OSOBY (NREWID, IMIE, NAZWISKO) VALUES (101, 'Jan', 'Kowalski'), (102, 'Anna', 'Nowak'), (103, 'Piotr', 'Wiśniewski'), (104, 'Ewa', 'Zielińska'), (105, 'Adam', 'Lewandowski');
INSERT INTO K_OSOBY1 (NREWID, PRZEOCENY0) VALUES (101, NULL), (102, 101), (103, 101), (104, 101), (105, 101);
